// Stand-in for Lean Touch's LeanFinger: one touch followed by LeanTouch from the engine's Input.
using UnityEngine;

namespace Lean.Touch
{
	public class LeanFinger
	{
		/// <summary>The touch's fingerId.</summary>
		public int Index;

		public float StartTime;
		public float Age;

		/// <summary>Down: pressed this frame. Set: held. Up: released this frame. Tap: released this frame as a tap.</summary>
		public bool Down;
		public bool Set;
		public bool Up;
		public bool Tap;

		/// <summary>Nothing is drawn, so no finger starts over a GUI element.</summary>
		public bool StartedOverGui;

		public Vector2 StartScreenPosition;
		public Vector2 LastScreenPosition;
		public Vector2 ScreenPosition;

		public Vector2 ScreenDelta
		{
			get { return ScreenPosition - LastScreenPosition; }
		}

		public Vector2 ScaledDelta
		{
			get { return ScreenDelta * LeanTouch.ScalingFactor; }
		}
	}
}
