// Stand-in for Unity's ParticleSystem: it keeps its play state and module settings; no particle is made, so none ever collides.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		[Serializable]
		public struct MinMaxGradient
		{
			[SerializeField] private Color m_Color;

			public MinMaxGradient(Color color) { m_Color = color; }

			public Color color { get { return m_Color; } set { m_Color = value; } }

			public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
		}

		// The module structs act on their system, as in Unity.
		public struct MainModule
		{
			private readonly ParticleSystem system;

			internal MainModule(ParticleSystem system) { this.system = system; }

			public MinMaxGradient startColor { get { return system.m_StartColor; } set { system.m_StartColor = value; } }
		}

		public struct EmissionModule
		{
			private readonly ParticleSystem system;

			internal EmissionModule(ParticleSystem system) { this.system = system; }

			public bool enabled { get { return system.m_EmissionEnabled; } set { system.m_EmissionEnabled = value; } }
		}

		public struct ShapeModule
		{
			private readonly ParticleSystem system;

			internal ShapeModule(ParticleSystem system) { this.system = system; }

			public float radius { get { return system.m_ShapeRadius; } set { system.m_ShapeRadius = value; } }
		}

		private enum State { Playing, Paused, Stopped }

		[SerializeField] private MinMaxGradient m_StartColor = new MinMaxGradient(Color.white);
		[SerializeField] private bool m_EmissionEnabled = true;
		[SerializeField] private float m_ShapeRadius = 1f;
		// Play on awake, as a new system does in Unity.
		private State state = State.Playing;

		public MainModule main { get { return new MainModule(this); } }
		public EmissionModule emission { get { return new EmissionModule(this); } }
		public ShapeModule shape { get { return new ShapeModule(this); } }

		public bool isPlaying { get { return state == State.Playing; } }

		public void Play(bool withChildren = true) { Each(withChildren, s => s.state = State.Playing); }

		public void Pause(bool withChildren = true) { Each(withChildren, s => s.state = State.Paused); }

		public void Stop(bool withChildren = true) { Each(withChildren, s => s.state = State.Stopped); }

		public void Clear(bool withChildren = true) { }

		// As in Unity, simulating leaves the system paused.
		public void Simulate(float t, bool withChildren = true, bool restart = true, bool fixedTimeStep = true)
		{
			Pause(withChildren);
		}

		// No particle lives on its own here: a system is alive until it is stopped.
		public bool IsAlive(bool withChildren = true)
		{
			if (!withChildren) return state != State.Stopped;
			foreach (ParticleSystem system in GetComponentsInChildren<ParticleSystem>())
				if (system.state != State.Stopped) return true;
			return false;
		}

		private void Each(bool withChildren, Action<ParticleSystem> action)
		{
			if (!withChildren)
			{
				action(this);
				return;
			}
			foreach (ParticleSystem system in GetComponentsInChildren<ParticleSystem>())
				action(system);
		}
	}

	public struct ParticleCollisionEvent
	{
		private Vector3 m_Intersection;

		public Vector3 intersection { get { return m_Intersection; } }
	}

	public static class ParticlePhysicsExtensions
	{
		// No particle is made, so there is no collision to give.
		public static int GetCollisionEvents(this ParticleSystem ps, GameObject go, List<ParticleCollisionEvent> collisionEvents)
		{
			collisionEvents.Clear();
			return 0;
		}
	}
}
