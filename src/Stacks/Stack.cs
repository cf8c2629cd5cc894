using System.Collections.Generic;
using Stacks.Tasks;

namespace Stacks
{
	/// <summary>
	/// Runs its tasks one after the other and raises Ended after the last one. A task added with
	/// waitEnd true ends after EndTaskNeeded calls of EndTask (1 by default); the ends that come
	/// while its method runs are counted and checked once the method has returned.
	/// </summary>
	public class Stack
	{
		private List<AbstractTask> tasks = new List<AbstractTask>();
		// Tasks that end through EndTask; the others end by themselves.
		private List<AbstractTask> waitingTasks = new List<AbstractTask>();
		private int current = -1;
		private bool started = false;
		private bool ended = false;
		private bool destroyed = false;
		private bool methodRunning = false;
		private int endCount = 0;
		private int endNeeded = 1;

		public event System.Action Ended;

		public void AddTask(Task.Method _method, bool _waitEnd = false)
		{
			Task task = new Task(this, _method, _waitEnd);
			tasks.Add(task);
			if (_waitEnd)
			{
				waitingTasks.Add(task);
			}
		}

		public void AddTask(Task.Method _method, Task.IsEnded _isEnded)
		{
			tasks.Add(new Task(this, _method, _isEnded));
		}

		public void AddWait(float _duration)
		{
			tasks.Add(new Wait(this, _duration));
		}

		public void Start()
		{
			if (started || destroyed)
			{
				return;
			}
			started = true;
			Next();
		}

		/// <summary>
		/// Called by the running task when it ends: starts the following task, or raises Ended
		/// when none is left.
		/// </summary>
		public void Next()
		{
			if (!started || ended || destroyed)
			{
				return;
			}

			current++;
			endCount = 0;
			endNeeded = 1;

			if (current >= tasks.Count)
			{
				ended = true;
				if (Ended != null)
				{
					Ended();
				}
				return;
			}

			int index = current;
			AbstractTask task = tasks[index];

			methodRunning = true;
			task.Start();

			// The task may already have ended (and the stack moved on) inside its Start.
			if (index == current && !ended && !destroyed)
			{
				methodRunning = false;
				CheckEnd();
			}
		}

		public void EndTask()
		{
			if (!WaitingTaskRuns())
			{
				return;
			}
			endCount++;
			if (!methodRunning)
			{
				CheckEnd();
			}
		}

		public void EndTaskNeeded(int _needed)
		{
			if (!WaitingTaskRuns())
			{
				return;
			}
			endNeeded = _needed;
			if (!methodRunning)
			{
				CheckEnd();
			}
		}

		/// <summary>
		/// Stops the given stack: its running task ends without going on, the other tasks are
		/// dropped and Ended is not raised. Does nothing on a stack that has ended.
		/// </summary>
		public void Destroy(Stack _stack)
		{
			if (_stack.ended || _stack.destroyed)
			{
				return;
			}
			_stack.destroyed = true;
			if (_stack.current >= 0 && _stack.current < _stack.tasks.Count && _stack.tasks[_stack.current].InProgress)
			{
				_stack.tasks[_stack.current].End(false);
			}
			_stack.tasks.Clear();
			_stack.waitingTasks.Clear();
		}

		private bool WaitingTaskRuns()
		{
			if (!started || ended || destroyed || current < 0 || current >= tasks.Count)
			{
				return false;
			}
			AbstractTask task = tasks[current];
			return task.InProgress && waitingTasks.Contains(task);
		}

		private void CheckEnd()
		{
			if (WaitingTaskRuns() && endCount >= endNeeded)
			{
				tasks[current].End(true);
			}
		}
	}
}
