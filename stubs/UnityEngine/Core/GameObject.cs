// Stand-in for Unity's GameObject: components, active state, layer, tag, scene membership.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal SceneData sceneData;
		internal bool activeSelfValue = true;
		internal bool dying;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, Type.EmptyTypes) { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			sceneData = Engine.NewObjectScene();
			bool rect = components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0;
			Engine.Attach(Engine.CreateComponent(rect ? typeof(RectTransform) : typeof(Transform)), this);
			if (components != null)
				foreach (Type type in components)
					if (type != typeof(RectTransform)) AddComponent(type);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		/// <summary>
		/// Any int is stored here, while Unity's layer setter rejects values outside 0 to 31 with
		/// an error.
		/// </summary>
		public int layer { get; set; }

		/// <summary>
		/// Any string is accepted here, and CompareTag is a plain string comparison; Unity reports
		/// an error when an undefined tag is assigned or passed to CompareTag.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public Scene scene { get { return new Scene(sceneData); } }

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; (object)t != null; t = t.parentRef)
					if (!t.gameObject.activeSelfValue) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			activeSelfValue = value;
			Engine.RefreshTree(this);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public Component AddComponent(Type componentType) { return Engine.AddComponent(this, componentType); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found) return found;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public Component[] GetComponents(Type type) { return components.Where(type.IsInstanceOfType).ToArray(); }

		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

		public Component GetComponentInChildren(Type type, bool includeInactive = false) { return GetComponentsInChildren(type, includeInactive).FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<Component>();
			Collect(this, includeInactive, list);
			return list.OfType<T>().ToArray();
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var list = new List<Component>();
			Collect(this, includeInactive, list);
			return list.Where(type.IsInstanceOfType).ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; (object)t != null; t = t.parentRef)
			{
				T found = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent<T>() : default(T);
				if (found != null) return found;
			}
			return default(T);
		}

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = transform; (object)t != null; t = t.parentRef)
			{
				Component found = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent(type) : null;
				if ((object)found != null) return found;
			}
			return null;
		}

		static void Collect(GameObject go, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			list.AddRange(go.components);
			foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, list);
		}
	}
}
