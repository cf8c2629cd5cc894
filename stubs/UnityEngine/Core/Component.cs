// Stand-in for Unity's Component and Behaviour: the owning GameObject, lookups forwarded to it, enabled state.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectRef;
		internal int order;
		internal bool awoken, enabledState, started;

		/// <summary>
		/// A destroyed component still returns its object here and forwards the calls below to it;
		/// Unity throws MissingReferenceException instead.
		/// </summary>
		public GameObject gameObject { get { return gameObjectRef; } }

		public Transform transform { get { return gameObjectRef.transform; } }

		public string tag
		{
			get { return gameObjectRef.tag; }
			set { gameObjectRef.tag = value; }
		}

		internal virtual bool IsEnabled { get { return true; } }

		internal override string GetName() { return (object)gameObjectRef != null ? gameObjectRef.name : base.GetName(); }

		internal override void SetName(string value)
		{
			if ((object)gameObjectRef != null) gameObjectRef.name = value;
			else base.SetName(value);
		}

		public bool CompareTag(string tag) { return gameObjectRef.CompareTag(tag); }

		public T GetComponent<T>() { return gameObjectRef.GetComponent<T>(); }

		public Component GetComponent(Type type) { return gameObjectRef.GetComponent(type); }

		public T[] GetComponents<T>() { return gameObjectRef.GetComponents<T>(); }

		public Component[] GetComponents(Type type) { return gameObjectRef.GetComponents(type); }

		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObjectRef.GetComponentInChildren<T>(includeInactive); }

		public Component GetComponentInChildren(Type type, bool includeInactive = false) { return gameObjectRef.GetComponentInChildren(type, includeInactive); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObjectRef.GetComponentsInChildren<T>(includeInactive); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return gameObjectRef.GetComponentsInChildren(type, includeInactive); }

		public T GetComponentInParent<T>() { return gameObjectRef.GetComponentInParent<T>(); }

		public Component GetComponentInParent(Type type) { return gameObjectRef.GetComponentInParent(type); }
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				Engine.Refresh(this);
			}
		}

		internal override bool IsEnabled { get { return enabledValue; } }
	}
}
