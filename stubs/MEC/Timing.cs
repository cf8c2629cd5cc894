// Stand-in for MEC's Timing: runs IEnumerator<float> coroutines from the engine frames; a yielded float is the Time.time to resume at.
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace MovementEffects
{
	public class Timing : MonoBehaviour
	{
		/// <summary>Yielded, resumes the coroutine on the next frame.</summary>
		public const float WaitForOneFrame = float.NegativeInfinity;

		public static Thread MainThread { get; private set; }

		// A resume time this close to Time.time counts as reached, so sums of 1/60 s steps do not lose a frame.
		private const float Tolerance = 0.0001f;

		private class Routine
		{
			public int Key;
			public IEnumerator<float> Enumerator;
			public float ResumeAt;
			public int SteppedFrame;
			public bool Done;
		}

		private static Timing instance;
		private static int lastKey;

		private readonly List<Routine> routines = new List<Routine>();

		private static Timing Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject gameObject = new GameObject("Movement Effects");
					gameObject.hideFlags = HideFlags.HideInHierarchy;
					DontDestroyOnLoad(gameObject);
					instance = gameObject.AddComponent<Timing>();
				}
				return instance;
			}
		}

		public static float WaitForSeconds(float _seconds)
		{
			return Time.time + _seconds;
		}

		/// <summary>Starts the coroutine and runs it to its first yield at once.</summary>
		public static CoroutineHandle RunCoroutine(IEnumerator<float> _coroutine)
		{
			if (_coroutine == null) return new CoroutineHandle();

			Timing timing = Instance;
			Routine routine = new Routine { Key = ++lastKey, Enumerator = _coroutine };
			timing.routines.Add(routine);
			timing.Step(routine);
			return new CoroutineHandle(routine.Key);
		}

		public static int KillCoroutines()
		{
			if (instance == null) return 0;

			int count = 0;
			foreach (Routine routine in instance.routines)
			{
				if (!routine.Done) count++;
				routine.Done = true;
			}
			instance.routines.Clear();
			return count;
		}

		public static int KillCoroutines(CoroutineHandle _handle)
		{
			if (instance == null || _handle.Key == 0) return 0;

			foreach (Routine routine in instance.routines)
			{
				if (routine.Key == _handle.Key && !routine.Done)
				{
					routine.Done = true;
					return 1;
				}
			}
			return 0;
		}

		private void Awake()
		{
			MainThread = Thread.CurrentThread;
		}

		private void Update()
		{
			float now = Time.time;
			foreach (Routine routine in routines.ToArray())
			{
				if (routine.Done || routine.SteppedFrame == Time.frameCount || routine.ResumeAt > now + Tolerance) continue;
				Step(routine);
			}
			routines.RemoveAll(_routine => _routine.Done);
		}

		private void OnDestroy()
		{
			foreach (Routine routine in routines) routine.Done = true;
			routines.Clear();
			if (instance == this) instance = null;
		}

		private void Step(Routine _routine)
		{
			_routine.SteppedFrame = Time.frameCount;
			try
			{
				if (_routine.Enumerator.MoveNext())
				{
					_routine.ResumeAt = _routine.Enumerator.Current;
					return;
				}
			}
			catch (System.Exception exception)
			{
				// As MEC does: the failing coroutine ends, the others go on.
				Debug.LogException(exception);
			}
			_routine.Done = true;
		}
	}
}
