// Stand-in for Unity's MonoBehaviour and its coroutines (yield null, WaitForSeconds, WaitForEndOfFrame, nested IEnumerator/Coroutine, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Only StartCoroutine is offered. Unlike Unity's MonoBehaviour, there is no StopCoroutine,
	/// StopAllCoroutines, Invoke or InvokeRepeating, so a started coroutine cannot be stopped by
	/// name or by handle.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!gameObjectRef.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = this };
			co.stack.Push(routine);
			Engine.routines.Add(co);
			co.Step();
			return co;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = Engine.FindMethod(GetType(), methodName, 0);
			if (method == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return StartCoroutine((IEnumerator)method.Invoke(this, null));
		}

	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done, endOfFrame;
		internal int resumeFrame;
		internal double resumeTime;
		internal Coroutine waitRoutine;
		internal AsyncOperation waitOperation;

		internal Coroutine() { }

		internal bool Ready(bool endOfFramePhase)
		{
			if (done) return false;
			if (!owner || !owner.gameObjectRef.activeInHierarchy)
			{
				done = true;
				return false;
			}
			if (endOfFrame) return endOfFramePhase;
			if (endOfFramePhase) return false;
			if (waitRoutine != null) return waitRoutine.done;
			if (waitOperation != null) return waitOperation.isDone;
			return Time.frameCount >= resumeFrame && Time.timeValue >= resumeTime - 1e-9;
		}

		// Runs the routine until its next yield and records what it waits for.
		internal void Step()
		{
			endOfFrame = false;
			waitRoutine = null;
			waitOperation = null;
			resumeTime = 0;
			while (!done)
			{
				if (stack.Count == 0)
				{
					done = true;
					return;
				}
				IEnumerator top = stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					done = true;
					return;
				}
				if (!more)
				{
					stack.Pop();
					continue;
				}
				object current = top.Current;
				resumeFrame = Time.frameCount + 1;
				if (current is WaitForSeconds wait) resumeTime = Time.timeValue + wait.seconds;
				else if (current is WaitForEndOfFrame) endOfFrame = true;
				else if (current is Coroutine routine)
				{
					if (routine.done) continue;
					waitRoutine = routine;
				}
				else if (current is AsyncOperation operation)
				{
					if (operation.isDone) continue;
					waitOperation = operation;
				}
				else if (current is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				return;
			}
		}
	}
}
