// Stand-in for Lean Touch's LeanGesture: the movement, twist and pinch of a set of fingers over the last frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Touch
{
	public static class LeanGesture
	{
		/// <summary>The mean movement of the fingers this frame, in scaled pixels.</summary>
		public static Vector2 GetScaledDelta(List<LeanFinger> _fingers)
		{
			if (_fingers == null || _fingers.Count == 0) return Vector2.zero;

			Vector2 sum = Vector2.zero;
			foreach (LeanFinger finger in _fingers) sum = sum + finger.ScaledDelta;
			return sum * (1.0f / _fingers.Count);
		}

		/// <summary>The mean turn of the fingers around their centre this frame, in degrees, clockwise positive.</summary>
		public static float GetTwistDegrees(List<LeanFinger> _fingers)
		{
			if (_fingers == null || _fingers.Count < 2) return 0.0f;

			Vector2 lastCenter = GetLastScreenCenter(_fingers);
			Vector2 center = GetScreenCenter(_fingers);
			float sum = 0.0f;

			foreach (LeanFinger finger in _fingers)
			{
				Vector2 last = finger.LastScreenPosition - lastCenter;
				Vector2 now = finger.ScreenPosition - center;
				float turn = MathF.Atan2(now.y, now.x) - MathF.Atan2(last.y, last.x);

				// Into (-pi, pi], then counter-clockwise (screen y up) made negative.
				if (turn > MathF.PI) turn -= 2.0f * MathF.PI;
				if (turn <= -MathF.PI) turn += 2.0f * MathF.PI;
				sum -= turn;
			}

			return sum / _fingers.Count * (180.0f / MathF.PI);
		}

		/// <summary>The fingers' mean distance from their centre last frame over this frame: below 1 when they spread.</summary>
		public static float GetPinchRatio(List<LeanFinger> _fingers, float _wheelSensitivity = 0.0f)
		{
			if (_fingers == null || _fingers.Count < 2) return 1.0f;

			float last = MeanDistance(_fingers, GetLastScreenCenter(_fingers), true);
			float now = MeanDistance(_fingers, GetScreenCenter(_fingers), false);

			if (last <= 0.0f || now <= 0.0f) return 1.0f;
			return last / now;
		}

		public static Vector2 GetScreenCenter(List<LeanFinger> _fingers)
		{
			Vector2 sum = Vector2.zero;
			foreach (LeanFinger finger in _fingers) sum = sum + finger.ScreenPosition;
			return sum * (1.0f / _fingers.Count);
		}

		public static Vector2 GetLastScreenCenter(List<LeanFinger> _fingers)
		{
			Vector2 sum = Vector2.zero;
			foreach (LeanFinger finger in _fingers) sum = sum + finger.LastScreenPosition;
			return sum * (1.0f / _fingers.Count);
		}

		private static float MeanDistance(List<LeanFinger> _fingers, Vector2 _center, bool _last)
		{
			float sum = 0.0f;
			foreach (LeanFinger finger in _fingers)
			{
				Vector2 offset = (_last ? finger.LastScreenPosition : finger.ScreenPosition) - _center;
				sum += MathF.Sqrt(offset.x * offset.x + offset.y * offset.y);
			}
			return sum / _fingers.Count;
		}
	}
}
