// Stand-in for Unity's Input: touches, keys and mouse as the host sets them before a frame (the Set* and Clear members are the host's).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static Touch[] touchList = new Touch[0];
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		static readonly bool[] mouseDown = new bool[3];
		static readonly bool[] mouseHeld = new bool[3];
		static readonly bool[] mouseUp = new bool[3];

		public static Vector3 mousePosition { get; private set; }

		public static int touchCount => touchList.Length;
		public static Touch[] touches => (Touch[])touchList.Clone();

		public static Touch GetTouch(int index) => touchList[index];

		// Held is true on the frames between down and up, and on the down frame itself, as in Unity.
		public static bool GetKey(KeyCode key) => keysHeld.Contains(key) || keysDown.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);

		public static bool GetMouseButton(int button) => InRange(button) && (mouseHeld[button] || mouseDown[button]);
		public static bool GetMouseButtonDown(int button) => InRange(button) && mouseDown[button];
		public static bool GetMouseButtonUp(int button) => InRange(button) && mouseUp[button];

		static bool InRange(int button) => button >= 0 && button < 3;

		public static void SetTouches(IEnumerable<Touch> touches)
		{
			touchList = touches == null ? new Touch[0] : new List<Touch>(touches).ToArray();
		}

		public static void SetKeys(IEnumerable<KeyCode> down, IEnumerable<KeyCode> held = null, IEnumerable<KeyCode> up = null)
		{
			Fill(keysDown, down);
			Fill(keysHeld, held);
			Fill(keysUp, up);
		}

		// Buttons: 0 left, 1 right, 2 middle.
		public static void SetMouse(Vector3 position, IEnumerable<int> down = null, IEnumerable<int> held = null, IEnumerable<int> up = null)
		{
			mousePosition = position;
			Fill(mouseDown, down);
			Fill(mouseHeld, held);
			Fill(mouseUp, up);
		}

		// Nothing pressed and no touch; the mouse stays where it is.
		public static void Clear()
		{
			touchList = new Touch[0];
			keysDown.Clear();
			keysHeld.Clear();
			keysUp.Clear();
			Fill(mouseDown, null);
			Fill(mouseHeld, null);
			Fill(mouseUp, null);
		}

		static void Fill(HashSet<KeyCode> set, IEnumerable<KeyCode> keys)
		{
			set.Clear();
			if (keys != null)
				set.UnionWith(keys);
		}

		static void Fill(bool[] buttons, IEnumerable<int> pressed)
		{
			for (int i = 0; i < buttons.Length; i++)
				buttons[i] = false;
			if (pressed != null)
				foreach (int b in pressed)
					if (InRange(b))
						buttons[b] = true;
		}
	}
}
