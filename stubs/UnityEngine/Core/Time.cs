// Stand-in for Unity's Time: a fixed step of 1/60 s per frame, scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		internal static double timeValue, unscaledValue;

		public static float time { get { return (float)timeValue; } }

		public static float deltaTime { get; private set; }

		public static float unscaledTime { get { return (float)unscaledValue; } }

		public static float unscaledDeltaTime { get; private set; }

		public static float timeScale { get; set; } = 1f;

		/// <summary>
		/// Defaults to 1/60 s here, unlike Unity, whose default fixed timestep is 0.02 s.
		/// </summary>
		public static float fixedDeltaTime { get; set; } = 1f / 60f;

		public static int frameCount { get; private set; }

		internal static void Advance(float step)
		{
			frameCount++;
			deltaTime = step * timeScale;
			unscaledDeltaTime = step;
			timeValue += (double)step * timeScale;
			unscaledValue += step;
		}

		internal static void Reset()
		{
			timeValue = unscaledValue = 0;
			deltaTime = unscaledDeltaTime = 0f;
			timeScale = 1f;
			fixedDeltaTime = 1f / 60f;
			frameCount = 0;
		}
	}
}
