/*
 * Unit-tests the Stack task runner, MEC coroutine timing and the singleton Instance rules directly
 * against the engine, without starting the game. Each test calls Engine.Reset first and then
 * advances the engine by hand, a frame at a time, through Frames.
 */
using System.Collections.Generic;
using MovementEffects;
using Stacks;
using Stacks.Tasks;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StackTests
	{
		static void Frames(int _count)
		{
			for (int i = 0; i < _count; i++)
			{
				Engine.Frame();
			}
		}

		[Fact]
		public void TasksRunInOrderAndEndOnce()
		{
			Engine.Reset();
			List<string> log = new List<string>();
			int ended = 0;
			Stack stack = new Stack();
			// The first task runs at Start, then a 0.5 s wait. The second task is added with true,
			// so it does not end by itself: it calls EndTask once and raises the needed count to
			// 2, which leaves one more EndTask before Ended fires.
			stack.AddTask(delegate { log.Add("method"); });
			stack.AddWait(0.5f);
			stack.AddTask(delegate { log.Add("waiting"); stack.EndTask(); stack.EndTaskNeeded(2); }, true);
			stack.Ended += delegate { ended++; };
			stack.Start();
			Assert.Equal(new[] { "method" }, log);
			// The coroutine test shows a 0.5 s wait takes about 30 frames, so 40 frames pass it.
			Frames(40);
			Assert.Equal(new[] { "method", "waiting" }, log);
			Assert.Equal(0, ended);
			stack.EndTask();
			Frames(2);
			Assert.Equal(1, ended);
			// A further EndTask and a Destroy after the end do not fire Ended a second time.
			stack.EndTask();
			stack.Destroy(stack);
			Frames(2);
			Assert.Equal(1, ended);
		}

		[Fact]
		public void DestroyedStackRunsNoMore()
		{
			Engine.Reset();
			bool second = false, ended = false;
			Stack stack = new Stack();
			stack.AddTask(delegate { }, true);
			stack.AddTask(delegate { second = true; });
			stack.Ended += delegate { ended = true; };
			stack.Start();
			// The stack is destroyed while its first task waits, so the EndTask after it neither
			// runs the second task nor fires Ended.
			stack.Destroy(stack);
			stack.EndTask();
			Frames(5);
			Assert.False(second);
			Assert.False(ended);
		}

		static IEnumerator<float> Wait(List<int> _frames)
		{
			yield return Timing.WaitForSeconds(0.5f);
			_frames.Add(UnityEngine.Time.frameCount);
		}

		[Fact]
		public void MecCoroutineResumesAfterItsFrameTime()
		{
			Engine.Reset();
			List<int> frames = new List<int>();
			Timing.RunCoroutine(Wait(frames));
			// Nothing after 29 frames, exactly one entry within two more, so the 0.5 s wait
			// resumes around frame 30.
			Frames(29);
			Assert.Empty(frames);
			Frames(2);
			Assert.Single(frames);
		}

		[Fact]
		public void SingletonComesFromItsPrefabOrANewObject()
		{
			Engine.Reset();
			// The LeanTouchManager Instance carries a LeanTouch component. The Controler Instance
			// is a Touch on an object named after the Controler type.
			Controlers.Touches.LeanTouchManager manager = Controlers.Touches.LeanTouchManager.Instance;
			Assert.NotNull(manager.GetComponent<Lean.Touch.LeanTouch>());
			Controlers.Controler controler = Controlers.Controler.Instance;
			Assert.IsType<Controlers.Touch>(controler);
			Assert.Equal(typeof(Controlers.Controler).ToString(), controler.gameObject.name);
		}

		// Two menu managers in a scene: Instance keeps the first, destroys the other, and still gives the first after that.
		[Fact]
		public void SingletonKeepsItsInstanceWhenADuplicateIsDestroyed()
		{
			Engine.Reset();
			Assert.NotNull(MenuBuilders.Manager.Instance);
			Engine.Reset();
			// The prefab, built from JSON, puts a Manager on the root Menus object and another on
			// its child Copy. One frame lets the duplicate be removed.
			GameObject scene = Object.Instantiate(Engine.LoadPrefabJson("{\"$type\":\"GameObject\",\"name\":\"Menus\",\"components\":[{\"$type\":\"MenuBuilders.Manager\"}],"
				+ "\"children\":[{\"$type\":\"GameObject\",\"name\":\"Copy\",\"components\":[{\"$type\":\"MenuBuilders.Manager\"}]}]}"));
			Frames(1);
			Assert.Single(Object.FindObjectsOfType<MenuBuilders.Manager>());
			Assert.Same(scene.GetComponent<MenuBuilders.Manager>(), MenuBuilders.Manager.Instance);
		}
	}
}
