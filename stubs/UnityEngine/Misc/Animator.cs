// Stand-in for Unity's Animator: it remembers its triggers, bools and speed; there is no state machine, so a trigger stays set until it is reset.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		private readonly HashSet<string> triggers = new HashSet<string>();
		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		private float m_Speed = 1f;

		public float speed { get { return m_Speed; } set { m_Speed = value; } }

		public void SetTrigger(string name) { triggers.Add(name); }

		public void SetBool(string name, bool value) { bools[name] = value; }

		// As in Unity, a trigger reads as a bool: true while it is set.
		public bool GetBool(string name)
		{
			return triggers.Contains(name) || (bools.TryGetValue(name, out bool value) && value);
		}

		// There are no states to play.
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { }
	}
}
