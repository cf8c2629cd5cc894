/*
 * Game-wide clock used in place of UnityEngine.Time for gameplay. Once per frame it turns Unity's
 * frame time into four static clocks, scaled or unscaled, and counting always or only in the Run
 * state. It also eases a speed multiplier. SpeedDesired starts a timed fade that applies in Run,
 * outside Run the speed drifts back to 1, and pause-type states freeze every clock.
 */
using Cores.Games;
using DesignPatterns;
using UnityEngine;

namespace Cores.Games
{
	public class Time : MonoBehaviour
	{
        private Game game = null;

		/// <summary>
		/// Starts a fade from the current speed to _speedDesired over _speedFadeDuration. The fade
		/// is timed on the scaled Current clock, because Update measures progress against Current.
		/// </summary>
		public static void SpeedDesired(float _speedDesired, float _speedFadeDuration)
		{
			speedDesired = _speedDesired;

            speedFadeDuration = _speedFadeDuration;

            speedFadeStart = speed;
            speedFadeTimeStart = Current;
		}

        private static float speedDesired = 1.0f;
        private static float speedFadeDuration = 0.0f;
        private static float speedFadeStart = 0.0f;
        private static float speedFadeTimeStart = 0.0f;

        public static float Speed { get { return speed; } }

        public static float Current { get { return current; } }
        public static float Delta { get { return delta; } }
        public static float CurrentReal { get { return currentReal; } }
        public static float DeltaReal { get { return deltaReal; } }

        public static float CurrentPlay { get { return currentPlay; } }
        public static float DeltaPlay { get { return deltaPlay; } }
        public static float CurrentPlayReal { get { return currentPlayReal; } }
        public static float DeltaPlayReal { get { return deltaPlayReal; } }

        private static float speed = 1.0f;

        private static float current = 0.0f;
        private static float delta = 0.0f;
        private static float currentReal = 0.0f;
        private static float deltaReal = 0.0f;

        private static float currentPlay = 0.0f;
        private static float deltaPlay = 0.0f;
        private static float currentPlayReal = 0.0f;
        private static float deltaPlayReal = 0.0f;

        public void Awake()
        {
            game = Singleton<Game>.Instance;
        }

        public void Update()
        {
            switch (game.State)
            {
                case Game.States.OnResume:
                case Game.States.OnPause:
                case Game.States.Pause:
                case Game.States.AutoPause:

                    // Pause-type states zero all deltas and leave speed untouched, so no clock
                    // moves until play resumes.
                    delta = 0.0f;
                    deltaReal = 0.0f;
                    deltaPlay = 0.0f;
                    deltaPlayReal = 0.0f;

                    break;

                // Outside Run, speed closes a deltaTime fraction of its gap to 1 each frame, about
                // 1.6% at 60 fps, and the Play clocks stand still.
                case Game.States.Awake:
                case Game.States.Idle:
                case Game.States.OnStart:
                case Game.States.OnDeath:
                case Game.States.Death:

                    // Fade speed

                    speed = Mathf.Lerp(speed, 1.0f, UnityEngine.Time.deltaTime);

                    // Unity's time is named in full because this class hides UnityEngine.Time.
                    // delta is scaled by speed; deltaReal is not.
                    delta = UnityEngine.Time.deltaTime * speed;
                    deltaReal = UnityEngine.Time.deltaTime;

                    deltaPlay = 0.0f;
                    deltaPlayReal = 0.0f;

                    break;

                case Game.States.Run:

                    // Fade speed

                    float remaining = 1.0f - (Current - speedFadeTimeStart) / speedFadeDuration;

                    // remaining falls from 1 to 0 as the fade runs, so Lerp(desired, start,
                    // remaining) walks speed from start to desired. For example, fading from 1 to
                    // 0.5 over 2, after 1 scaled second remaining is 0.5 and speed is 0.75. A zero
                    // duration gives NaN or negative infinity; both fail this test, so speed jumps
                    // straight to desired.
                    if (remaining > 0.0f)
                    {
                        speed = Mathf.Lerp(speedDesired, speedFadeStart, remaining);
                    }
                    else
                    {
                        speed = speedDesired;
                    }

                    delta = UnityEngine.Time.deltaTime * speed;
                    deltaReal = UnityEngine.Time.deltaTime;

                    deltaPlay = UnityEngine.Time.deltaTime * speed;
                    deltaPlayReal = UnityEngine.Time.deltaTime;

                    break;
            }

            current += delta;
            currentReal += deltaReal;

            currentPlay += deltaPlay;
            currentPlayReal += deltaPlayReal;
        }
    }
}
