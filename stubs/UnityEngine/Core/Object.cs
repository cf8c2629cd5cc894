// Stand-in for Unity's Object: name, instance id, Unity's null rules for destroyed objects, Destroy, Instantiate and the scene searches.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSaveInEditor = 4,
		NotEditable = 8,
		DontSaveInBuild = 16,
		DontUnloadUnusedAsset = 32,
		DontSave = 52,
		HideAndDontSave = 61
	}

	public class Object
	{
		static int lastId;

		internal readonly int id = ++lastId;
		internal bool destroyed;
		string objectName = string.Empty;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		public HideFlags hideFlags { get; set; }

		internal virtual string GetName() { return objectName; }

		internal virtual void SetName(string value) { objectName = value; }

		public int GetInstanceID() { return id; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return Same(this, (Object)other);
		}

		public override int GetHashCode() { return id; }

		static bool Same(Object a, Object b)
		{
			bool aNull = (object)a == null, bNull = (object)b == null;
			if (aNull && bNull) return true;
			if (bNull) return a.destroyed;
			if (aNull) return b.destroyed;
			return ReferenceEquals(a, b);
		}

		public static bool operator ==(Object a, Object b) { return Same(a, b); }

		public static bool operator !=(Object a, Object b) { return !Same(a, b); }

		public static implicit operator bool(Object exists) { return (object)exists != null && !exists.destroyed; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if ((object)obj != null) Engine.QueueDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if ((object)obj != null) Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target) { Engine.KeepOnLoad(target); }

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object[] FindObjectsOfType(Type type) { return Engine.FindAll(type); }

		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])Engine.FindAll(typeof(T)); }

		public static Object Instantiate(Object original) { return Clone(original, null, false, default(Vector3), default(Quaternion)); }

		public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, default(Vector3), default(Quaternion)); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, true, position, rotation); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, true, position, rotation); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }

		// Copies the GameObject (with its children) that holds the original, remapping references inside it to the copies.
		static Object Clone(Object original, Transform parent, bool posed, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = original is ScriptableObject ? ScriptableObject.CreateRaw(original.GetType()) : (Object)Activator.CreateInstance(original.GetType(), true);
				Serial.CopyFields(original, copy, map);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject root;
			Engine.constructing++;
			try
			{
				root = CopyTree(source, map);
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) Serial.CopyFields(pair.Key, pair.Value, map);
				root.name = source.name + "(Clone)";
				Transform t = root.transform;
				if ((object)parent != null) t.SetParent(parent, false);
				if (posed)
				{
					t.position = position;
					t.rotation = rotation;
				}
				else if ((object)parent == null)
				{
					t.localPosition = source.transform.position;
					t.localRotation = source.transform.rotation;
				}
			}
			finally
			{
				Engine.constructing--;
			}
			Engine.RefreshTree(root);
			return original is GameObject ? root : map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			Transform st = source.transform;
			var copy = new GameObject(source.name, st is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.hideFlags = source.hideFlags;
			copy.activeSelfValue = source.activeSelf;
			Transform ct = copy.transform;
			ct.localPositionValue = st.localPositionValue;
			ct.localRotationValue = st.localRotationValue;
			ct.localScaleValue = st.localScaleValue;
			if (st is RectTransform sr) ((RectTransform)ct).CopyFrom(sr);
			map[source] = copy;
			map[st] = ct;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = Engine.CreateComponent(c.GetType());
				Engine.Attach(n, copy);
				if (c is Behaviour b) ((Behaviour)n).enabledValue = b.enabled;
				map[c] = n;
			}
			foreach (Transform child in st.children) CopyTree(child.gameObject, map).transform.Link(ct);
			return copy;
		}
	}
}
