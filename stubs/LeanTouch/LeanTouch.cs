// Stand-in for Lean Touch's LeanTouch: turns the engine's Input touches into fingers and taps each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Touch
{
	public class LeanTouch : MonoBehaviour
	{
		/// <summary>The fingers held, and those released this frame.</summary>
		public static List<LeanFinger> Fingers = new List<LeanFinger>();

		public static event Action<LeanFinger> OnFingerTap;

		/// <summary>Screen pixels to scaled pixels; the stand-in's screen has no dpi, so they are the same.</summary>
		public const float ScalingFactor = 1.0f;

		/// <summary>A finger released within this many seconds...</summary>
		public float TapThreshold = 0.2f;

		/// <summary>...and this many scaled pixels from where it started is a tap.</summary>
		public float SwipeThreshold = 50.0f;

		private static int updatedFrame = -1;

		public static List<LeanFinger> GetFingers(bool ignoreGuiFingers, int requiredFingerCount = 0, LeanSelectable requiredSelectable = null)
		{
			List<LeanFinger> fingers = new List<LeanFinger>();

			// No finger selects anything here.
			if (requiredSelectable != null) return fingers;

			foreach (LeanFinger finger in Fingers)
			{
				if (ignoreGuiFingers && finger.StartedOverGui) continue;
				fingers.Add(finger);
			}

			if (requiredFingerCount > 0 && fingers.Count != requiredFingerCount) fingers.Clear();

			return fingers;
		}

		private void OnEnable()
		{
			Fingers.Clear();
		}

		private void Update()
		{
			// One pass a frame, whatever the number of LeanTouch components.
			if (updatedFrame == Time.frameCount) return;
			updatedFrame = Time.frameCount;

			Fingers.RemoveAll(_finger => _finger.Up);

			foreach (LeanFinger finger in Fingers)
			{
				finger.Down = false;
				finger.LastScreenPosition = finger.ScreenPosition;
			}

			List<LeanFinger> seen = new List<LeanFinger>();

			for (int i = 0; i < Input.touchCount; i++)
			{
				UnityEngine.Touch touch = Input.GetTouch(i);
				LeanFinger finger = Fingers.Find(_finger => _finger.Index == touch.fingerId);

				if (finger == null)
				{
					finger = new LeanFinger
					{
						Index = touch.fingerId,
						StartTime = Time.unscaledTime,
						Down = true,
						Set = true,
						StartScreenPosition = touch.position,
						LastScreenPosition = touch.position
					};
					Fingers.Add(finger);
				}

				finger.ScreenPosition = touch.position;
				seen.Add(finger);

				if (touch.phase == TouchPhase.Ended)
				{
					Release(finger);
				}
				else if (touch.phase == TouchPhase.Canceled)
				{
					finger.Set = false;
					finger.Up = true;
				}
			}

			// A finger whose touch is gone without an Ended phase is released too.
			foreach (LeanFinger finger in Fingers.ToArray())
			{
				if (!finger.Up && !seen.Contains(finger)) Release(finger);
			}

			foreach (LeanFinger finger in Fingers)
			{
				finger.Age = Time.unscaledTime - finger.StartTime;
			}

			foreach (LeanFinger finger in Fingers.ToArray())
			{
				if (finger.Tap && OnFingerTap != null) OnFingerTap(finger);
			}
		}

		private void Release(LeanFinger _finger)
		{
			_finger.Set = false;
			_finger.Up = true;

			Vector2 moved = (_finger.ScreenPosition - _finger.StartScreenPosition) * ScalingFactor;
			float age = Time.unscaledTime - _finger.StartTime;
			_finger.Tap = age <= TapThreshold && moved.x * moved.x + moved.y * moved.y <= SwipeThreshold * SwipeThreshold;
		}
	}
}
