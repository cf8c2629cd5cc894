/*
 * Supplies base classes for MonoBehaviours that should exist once per type. Singleton<T> keeps one
 * static instance per T and resolves it lazily in Instance. It reuses the first T found in the
 * scene and destroys the rest, or else builds one from a Resources prefab or a new GameObject as
 * SingletonAttribute directs. SingleMonoBehavior<T> instead lets each newly awakened component
 * replace the earlier one. MonoBehaviorEditMode turns off its object or itself in Awake according
 * to its class's attribute.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace DesignPatterns
{
	[AttributeUsage(AttributeTargets.Class, Inherited=true)]
	public class MonoBehaviorEditModeAttribute : Attribute
	{
		private bool unactiveGameObject;

		private bool unactiveComponent;

		public bool UnactiveGameObject
		{
			get
			{
				return this.unactiveGameObject;
			}
		}

		public bool UnactiveComponent
		{
			get
			{
				return this.unactiveComponent;
			}
		}

		public MonoBehaviorEditModeAttribute()
		{
			this.unactiveGameObject = false;
			this.unactiveComponent = false;
		}

		public MonoBehaviorEditModeAttribute(bool _unactiveGameObject)
		{
			this.unactiveGameObject = _unactiveGameObject;
			this.unactiveComponent = false;
		}

		public MonoBehaviorEditModeAttribute(bool _unactiveGameObject, bool _unactiveComponent)
		{
			this.unactiveGameObject = _unactiveGameObject;
			this.unactiveComponent = _unactiveComponent;
		}
	}

	[ExecuteInEditMode]
	public class MonoBehaviorEditMode : MonoBehaviour
	{
		private bool inEditMode;

		public void Awake()
		{
			if (!this.inEditMode)
			{
				// GetType returns the concrete subclass, so the attribute on that subclass decides
				// what happens.
				Type type = base.GetType();
				MonoBehaviorEditModeAttribute customAttribute = TypeExtensions.GetCustomAttribute<MonoBehaviorEditModeAttribute>(type, false);
				if (customAttribute != null)
				{
					// When both flags are set, deactivating the GameObject takes precedence over
					// disabling only this component.
					if (customAttribute.UnactiveGameObject)
					{
						base.gameObject.SetActive(false);
					}
					else if (customAttribute.UnactiveComponent)
					{
						base.enabled = false;
					}
				}
			}
		}
	}

	[AttributeUsage(AttributeTargets.Class, Inherited=true)]
	public class SingleMonoBehaviorAttribute : Attribute
	{
		private string prefabPath;

		public string PrefabPath
		{
			get
			{
				return this.prefabPath;
			}
		}

		public SingleMonoBehaviorAttribute()
		{
			this.prefabPath = string.Empty;
		}

		public SingleMonoBehaviorAttribute(string _prefabPath)
		{
			this.prefabPath = _prefabPath;
		}
	}

	/// <summary>
	/// Nothing is created on demand here: Instance stays null until a component of this type has
	/// run Awake.
	/// </summary>
	public class SingleMonoBehavior<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				return SingleMonoBehavior<T>.instance;
			}
		}

		public void Awake()
		{
			// The newest component wins: the GameObject holding the previously registered instance
			// is destroyed before this one takes its place.
			if (SingleMonoBehavior<T>.instance != null)
			{
				UnityEngine.Object.Destroy(SingleMonoBehavior<T>.instance.gameObject);
			}
			SingleMonoBehavior<T>.instance = base.gameObject.GetComponent<T>();
		}

		public static bool Exist()
		{
			return SingleMonoBehavior<T>.instance != null;
		}
	}

	public class SingleMonoBehaviorManager<M, T> : SingleMonoBehavior<M> where M : MonoBehaviour where T : UnityEngine.Object
	{
		protected List<T> objects = new List<T>();

		public virtual void AddObject(T _object)
		{
			this.objects.AddIfNotContains(_object);
		}

		public virtual void RemoveObject(T _object)
		{
			this.objects.RemoveIfContains(_object);
		}
	}

	/// <summary>
	/// An empty PrefabPath, the default, makes Singleton&lt;T&gt;.Instance build a new GameObject
	/// instead of loading a prefab.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited=true)]
	public class SingletonAttribute : Attribute
	{
		private bool dontDestroyOnLoad;

		private string prefabPath;

		public bool DontDestroyOnLoad
		{
			get
			{
				return this.dontDestroyOnLoad;
			}
		}

		public string PrefabPath
		{
			get
			{
				return this.prefabPath;
			}
		}

		public SingletonAttribute()
		{
			this.dontDestroyOnLoad = false;
			this.prefabPath = string.Empty;
		}

		public SingletonAttribute(bool _dontDestroyOnLoad)
		{
			this.dontDestroyOnLoad = _dontDestroyOnLoad;
			this.prefabPath = string.Empty;
		}

		public SingletonAttribute(string _prefabPath)
		{
			this.dontDestroyOnLoad = false;
			this.prefabPath = _prefabPath;
		}

		public SingletonAttribute(bool _dontDestroyOnLoad, string _prefabPath)
		{
			this.dontDestroyOnLoad = _dontDestroyOnLoad;
			this.prefabPath = _prefabPath;
		}
	}

	/// <summary>
	/// Static fields belong to each closed generic type, so every T has its own lock, instance,
	/// flags and prefab path.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		protected static object locked;

		protected static bool applicationIsQuittingOnPlay;

		protected static bool dontDestroyOnLoad;

		protected static T instance;

		protected static GameObject singletonGameObject;

		protected static string prefabPath;

		static Singleton()
		{
			Singleton<T>.locked = new object();
			Singleton<T>.applicationIsQuittingOnPlay = false;
			Singleton<T>.dontDestroyOnLoad = false;
			Singleton<T>.prefabPath = string.Empty;
		}

		public static void CreateInstance()
		{
			// GetMethod without FlattenHierarchy skips inherited static members, so only a public
			// CreateInstance declared on T itself is found. It is invoked with no target or
			// arguments, and instance stays null unless it sets it.
			MethodInfo method = typeof(T).GetMethod("CreateInstance");
			if (method == null)
			{
				// singletonGameObject must already be assigned; Instance assigns it just before
				// calling this.
				Singleton<T>.instance = Singleton<T>.singletonGameObject.AddComponent<T>();
			}
			else
			{
				method.Invoke(null, null);
			}
		}

		public static T Instance
		{
			get
			{
				// This flag is set when the application quits, so nothing creates a new instance
				// while the scene is torn down.
				if (Singleton<T>.applicationIsQuittingOnPlay)
				{
					Debug.LogWarning("[Singleton] Instance '" + typeof(T) + "' already destroyed on application quit.");
					return null;
				}
				Type type = typeof(T);
				// Double-checked locking: the outer test skips the lock once instance is set, and
				// the inner test stops two callers from both creating one.
				if (Singleton<T>.instance == null)
				{
					lock (Singleton<T>.locked)
					{
						if (Singleton<T>.instance == null)
						{
							// Only active objects are found. The first match becomes the instance
							// and each further match loses its whole GameObject, so three matches
							// means two GameObjects are destroyed.
							T[] objects = (T[])UnityEngine.Object.FindObjectsOfType(typeof(T));
							if (objects.Length >= 1)
							{
								Singleton<T>.instance = objects[0];
								for (int i = 1; i < objects.Length; i++)
								{
									UnityEngine.Object.Destroy(objects[i].gameObject);
								}
							}
							else
							{
								// The attribute is read only on this creation path, so
								// dontDestroyOnLoad stays false for an instance that was already
								// in the scene.
								SingletonAttribute customAttribute = TypeExtensions.GetCustomAttribute<SingletonAttribute>(type, false);
								if (customAttribute != null)
								{
									Singleton<T>.dontDestroyOnLoad = customAttribute.DontDestroyOnLoad;
									Singleton<T>.prefabPath = customAttribute.PrefabPath;
								}
								if (Singleton<T>.prefabPath != string.Empty)
								{
									try
									{
										// Any exception while loading or instantiating is logged
										// and falls through to an empty GameObject. A prefab that
										// lacks T returns null without that fallback.
										Singleton<T>.singletonGameObject = UnityEngine.Object.Instantiate(Resources.Load(Singleton<T>.prefabPath, typeof(GameObject))) as GameObject;
										Singleton<T>.instance = Singleton<T>.singletonGameObject.GetComponent<T>();
										return Singleton<T>.instance;
									}
									catch
									{
										Debug.LogError("Could not instantiate prefab");
									}
								}
								Singleton<T>.singletonGameObject = new GameObject();
								Singleton<T>.singletonGameObject.name = typeof(T).ToString();
								Singleton<T>.CreateInstance();
							}
						}
						return Singleton<T>.instance;
					}
				}
				return Singleton<T>.instance;
			}
		}

		public void Awake()
		{
			if (Singleton<T>.dontDestroyOnLoad)
			{
				// This marks the GameObject of the resolved Instance, which may not be this
				// component's own object.
				UnityEngine.Object.DontDestroyOnLoad(Singleton<T>.Instance.gameObject);
			}
			else if (Singleton<T>.instance == null)
			{
				// Resolving Instance here registers a scene object early, keeping the first one
				// found and destroying any duplicates.
				Singleton<T>.instance = Singleton<T>.Instance;
			}
		}

		public static bool Exist()
		{
			return Singleton<T>.instance != null;
		}

		public void OnApplicationQuit()
		{
			// Nothing here clears this static flag, so after quitting, Instance returns null for
			// the rest of the run.
			Singleton<T>.applicationIsQuittingOnPlay = true;
		}
	}

	public class SingletonManager<M, T> : Singleton<M> where M : MonoBehaviour where T : UnityEngine.Object
	{
		protected List<T> objects = new List<T>();

		public virtual void AddObject(T _object)
		{
			this.objects.AddIfNotContains(_object);
		}

		public virtual void RemoveObject(T _object)
		{
			this.objects.RemoveIfContains(_object);
		}
	}
}
