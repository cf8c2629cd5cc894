// Stand-in for Unity's Input: touches and keys as the host sets them before a frame (the Set* members are the host's); the host has no mouse.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static Touch[] touchList = new Touch[0];
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();

		public static int touchCount => touchList.Length;
		public static Touch[] touches => (Touch[])touchList.Clone();

		public static Touch GetTouch(int index) => touchList[index];

		// Held is true on the frames between down and up, and on the down frame itself, as in Unity.
		public static bool GetKey(KeyCode key) => keysHeld.Contains(key) || keysDown.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

		public static bool GetMouseButtonUp(int button) => false;

		public static void SetTouches(IEnumerable<Touch> touches)
		{
			touchList = new List<Touch>(touches).ToArray();
		}

		public static void SetKeys(IEnumerable<KeyCode> down, IEnumerable<KeyCode> held)
		{
			keysDown.Clear();
			keysDown.UnionWith(down);
			keysHeld.Clear();
			keysHeld.UnionWith(held);
		}
	}
}
