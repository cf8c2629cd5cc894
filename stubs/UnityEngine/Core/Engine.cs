// Stand-in for Unity's player loop (stand-in only API): frames, messages by reflection, scenes, destruction, host settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal sealed class SceneData
	{
		internal readonly string name;
		internal bool loaded = true;

		internal SceneData(string name) { this.name = name; }
	}

	public static class Engine
	{
		sealed class SceneOperation
		{
			internal AsyncOperation operation;
			internal string name;
			internal bool unload;
			internal LoadSceneMode mode;
		}

		const float Step = 1f / 60f;

		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<Type, int> executionOrders = new Dictionary<Type, int>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly List<(Object target, double due)> destroyQueue = new List<(Object, double)>();
		static readonly List<SceneOperation> sceneOperations = new List<SceneOperation>();
		static readonly List<SceneData> scenes = new List<SceneData>();
		static SceneData activeScene, keptScene, builderScene;
		static string dataPath;
		static int lastOrder;

		internal static readonly List<Component> registry = new List<Component>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static int messageDepth, constructing, assetDepth;

		static Engine() { ResetScenes(); }

		public static string[] LayerNames { get; set; } = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null };

		public static bool QuitRequested { get; set; }

		// What Application reports; the host sets them from the project settings.
		public static string Version { get; set; } = "1.0";

		public static string Identifier { get; set; } = "com.example.game";

		public static SystemLanguage SystemLanguage { get; set; } = SystemLanguage.English;

		public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static string DataPath
		{
			get
			{
				string path = dataPath;
				if (path == null)
				{
					string env = Environment.GetEnvironmentVariable("UNITY_DATA_DIR");
					path = string.IsNullOrEmpty(env) ? Path.Combine(Path.GetTempPath(), "unity-stand-in-data") : env;
				}
				Directory.CreateDirectory(path);
				return path;
			}
			set
			{
				dataPath = value;
				PlayerPrefs.ClearCache();
			}
		}

		public static void RegisterScene(string name, Action build) { builders[name] = build; }

		public static void SetExecutionOrder(Type type, int order) { executionOrders[type] = order; }

		public static GameObject LoadPrefabJson(string json)
		{
			using (JsonDocument document = JsonDocument.Parse(json, Serial.DocumentOptions))
				return Prefabs.Build(document.RootElement, null, null) as GameObject;
		}

		// One frame of 1/60 s.
		public static void Frame()
		{
			// Time moves by exactly 1/60 s per call, however long the frame really took; in Unity
			// it moves by the real time that has passed.
			Time.Advance(Step);
			RunSceneOperations();
			foreach (Component c in Ordered())
				if (!c.destroyed && !c.started && c.awoken && c.IsEnabled && c.gameObjectRef.activeInHierarchy)
				{
					c.started = true;
					Send(c, "Start");
				}
			// FixedUpdate runs exactly once per frame while timeScale is above zero; Unity runs it
			// once for each fixed step that has passed, which can be zero or several times in a
			// frame.
			if (Time.timeScale > 0f) Run("FixedUpdate");
			Run("Update");
			RunRoutines(false);
			Run("LateUpdate");
			RenderCameras();
			RunRoutines(true);
			// Destroyed objects go at the very end of the frame, after LateUpdate, rendering and
			// end-of-frame coroutines; Unity carries out Destroy after the Update loop and before
			// rendering.
			RunDestroyQueue();
			registry.RemoveAll(c => c.destroyed);
			routines.RemoveAll(r => r.done);
		}

		// Drops every object without messages and clears time, the random sequence, scenes, queues and caches. Registered scenes and settings stay.
		public static void Reset()
		{
			foreach (Component c in registry)
			{
				c.destroyed = true;
				c.gameObjectRef.destroyed = true;
			}
			registry.Clear();
			routines.Clear();
			destroyQueue.Clear();
			sceneOperations.Clear();
			messageDepth = constructing = assetDepth = 0;
			ResetScenes();
			Time.Reset();
			Random.InitState(0);
			QuitRequested = false;
			PlayerPrefs.ClearCache();
			Resources.ClearCache();
		}

		public static void Broadcast(string message, params object[] args)
		{
			foreach (Component c in Ordered())
				if (c is MonoBehaviour && !c.destroyed && c.awoken && c.gameObjectRef.activeInHierarchy) Send(c, message, args);
		}

		static void ResetScenes()
		{
			scenes.Clear();
			activeScene = new SceneData("Main");
			scenes.Add(activeScene);
			keptScene = new SceneData("DontDestroyOnLoad");
			builderScene = null;
		}

		static Component[] Ordered()
		{
			if (executionOrders.Count == 0) return registry.ToArray();
			return registry.OrderBy(OrderOf).ToArray();
		}

		static int OrderOf(Component c)
		{
			int order;
			return executionOrders.TryGetValue(c.GetType(), out order) ? order : 0;
		}

		static void Run(string message)
		{
			foreach (Component c in Ordered())
				if (!c.destroyed && c.started && c.IsEnabled && c.gameObjectRef.activeInHierarchy) Send(c, message);
		}

		// Rendering: each enabled camera hands its image to the image effects on its object, as OnRenderImage(source, destination).
		static void RenderCameras()
		{
			foreach (Component c in Ordered())
			{
				Camera camera = c as Camera;
				if (camera == null || camera.destroyed || !camera.started || !camera.IsEnabled || !camera.gameObjectRef.activeInHierarchy) continue;
				RenderTexture destination = camera.targetTexture;
				// Nothing is drawn: the source is a new blank texture the size of the target or
				// the screen, and every effect gets the same source and destination, whereas Unity
				// feeds each effect's output into the next one.
				RenderTexture source = destination != null ? new RenderTexture(destination.width, destination.height, 24) : new RenderTexture(Screen.width, Screen.height, 24);
				foreach (Component effect in camera.gameObjectRef.components.ToArray())
					if (effect is MonoBehaviour && !effect.destroyed && effect.started && effect.IsEnabled) Send(effect, "OnRenderImage", source, destination);
			}
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (Coroutine co in routines.ToArray())
				if (co.Ready(endOfFrame)) co.Step();
		}

		internal static void StopRoutines(Component owner)
		{
			foreach (Coroutine co in routines)
				if (ReferenceEquals(co.owner, owner)) co.done = true;
		}

		// The most-derived declaration of a method of that name (any visibility), as Unity finds messages.
		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name, argCount), out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
			{
				MethodInfo[] declared = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && !m.IsGenericMethodDefinition).ToArray();
				if (declared.Length == 0) continue;
				found = declared.FirstOrDefault(m => m.GetParameters().Length == argCount) ?? declared.FirstOrDefault(m => m.GetParameters().Length == 0);
				break;
			}
			methods[(type, name, argCount)] = found;
			return found;
		}

		// Calls a message on one object; an exception is logged, as Unity does, and the frame goes on.
		internal static void Send(object target, string message, params object[] args)
		{
			int count = args == null ? 0 : args.Length;
			MethodInfo method = FindMethod(target.GetType(), message, count);
			if (method == null) return;
			object[] arguments = method.GetParameters().Length == 0 ? null : args;
			int filling = Serial.filling;
			Serial.filling = 0;
			messageDepth++;
			try
			{
				object result = method.Invoke(target, arguments);
				// Any message that returns an IEnumerator starts a coroutine here, Awake and
				// Update included; Unity does not run those two as coroutines.
				if (result is IEnumerator routine && target is MonoBehaviour behaviour) behaviour.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			finally
			{
				messageDepth--;
				Serial.filling = filling;
			}
		}

		internal static SceneData NewObjectScene()
		{
			if (assetDepth > 0) return null;
			return builderScene != null && messageDepth == 0 ? builderScene : activeScene;
		}

		internal static Component CreateComponent(Type type) { return (Component)Activator.CreateInstance(type, true); }

		internal static void Attach(Component c, GameObject go)
		{
			c.gameObjectRef = go;
			c.order = ++lastOrder;
			go.components.Add(c);
			if (go.sceneData != null) registry.Add(c);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == typeof(Transform)) return go.transform;
			if (type == typeof(RectTransform)) return MakeRect(go);
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type needed in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
					if (needed != null && (object)go.GetComponent(needed) == null) AddComponent(go, needed);
			if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
			{
				Debug.LogError("AddComponent: cannot add a component of type " + type.FullName);
				return null;
			}
			Component c = CreateComponent(type);
			Attach(c, go);
			Serial.Ensure(c, 0);
			if (Serial.filling > 0 || (builderScene != null && messageDepth == 0 && assetDepth == 0)) Serial.FillBlanks(c, null);
			Refresh(c);
			return c;
		}

		static Component MakeRect(GameObject go)
		{
			Transform old = go.transform;
			if (old is RectTransform) return old;
			var rect = (RectTransform)CreateComponent(typeof(RectTransform));
			rect.gameObjectRef = go;
			rect.order = old.order;
			rect.localPositionValue = old.localPositionValue;
			rect.localRotationValue = old.localRotationValue;
			rect.localScaleValue = old.localScaleValue;
			Transform parent = old.parentRef;
			if ((object)parent != null) parent.children[parent.children.IndexOf(old)] = rect;
			rect.parentRef = parent;
			foreach (Transform child in old.children)
			{
				child.parentRef = rect;
				rect.children.Add(child);
			}
			go.components[0] = rect;
			int index = registry.IndexOf(old);
			if (index >= 0) registry[index] = rect;
			old.destroyed = true;
			return rect;
		}

		// Brings a component's Awake/OnEnable/OnDisable in line with its object's state.
		internal static void Refresh(Component c)
		{
			GameObject go = c.gameObjectRef;
			if (constructing > 0 || c.destroyed || go.sceneData == null || go.dying) return;
			if (!c.awoken)
			{
				if (!go.activeInHierarchy) return;
				c.awoken = true;
				Send(c, "Awake");
				if (c.destroyed || go.dying) return;
			}
			bool active = go.activeInHierarchy;
			bool wanted = active && c.IsEnabled;
			if (wanted && !c.enabledState)
			{
				c.enabledState = true;
				Send(c, "OnEnable");
			}
			else if (!wanted && c.enabledState)
			{
				c.enabledState = false;
				Send(c, "OnDisable");
			}
			if (!active && c is MonoBehaviour) StopRoutines(c);
		}

		internal static void RefreshTree(GameObject go)
		{
			if (constructing > 0 || go.sceneData == null) return;
			var list = new List<Component>();
			CollectTree(go, list);
			IEnumerable<Component> ordered = executionOrders.Count == 0 ? list : list.OrderBy(OrderOf).ToList();
			foreach (Component c in ordered) Refresh(c);
		}

		static void CollectTree(GameObject go, List<Component> list)
		{
			list.AddRange(go.components);
			foreach (Transform child in go.transform.children) CollectTree(child.gameObject, list);
		}

		internal static void SetScene(GameObject go, SceneData scene)
		{
			go.sceneData = scene;
			foreach (Transform child in go.transform.children) SetScene(child.gameObjectRef, scene);
		}

		internal static void KeepOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObjectRef;
			if ((object)go == null || go.sceneData == null) return;
			if ((object)go.transform.parentRef != null)
			{
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			SetScene(go, keptScene);
		}

		internal static Object[] FindAll(Type type)
		{
			var found = new List<Object>();
			foreach (Component c in registry)
			{
				if (c.destroyed || c.gameObjectRef.dying || !c.gameObjectRef.activeInHierarchy) continue;
				if (type == typeof(GameObject) && c is Transform) found.Add(c.gameObjectRef);
				else if (type.IsInstanceOfType(c)) found.Add(c);
			}
			if (!typeof(Object).IsAssignableFrom(type)) return found.ToArray();
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}

		internal static void QueueDestroy(Object target, float delay) { destroyQueue.Add((target, Time.timeValue + delay)); }

		static void RunDestroyQueue()
		{
			while (true)
			{
				int index = destroyQueue.FindIndex(d => d.due <= Time.timeValue + 1e-9);
				if (index < 0) return;
				Object target = destroyQueue[index].target;
				destroyQueue.RemoveAt(index);
				DestroyNow(target);
			}
		}

		internal static void DestroyNow(Object target)
		{
			if (target.destroyed) return;
			if (target is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Instead, destroy the game object.");
				return;
			}
			if (target is GameObject go)
			{
				if (go.dying) return;
				var tree = new List<GameObject>();
				CollectObjects(go, tree);
				foreach (GameObject g in tree) g.dying = true;
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray()) Disable(c);
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray()) Kill(c);
				foreach (GameObject g in tree) g.destroyed = true;
				Transform parent = go.transform.parentRef;
				if ((object)parent != null) parent.children.Remove(go.transform);
				go.transform.parentRef = null;
				return;
			}
			if (target is Component component)
			{
				Disable(component);
				Kill(component);
				component.gameObjectRef.components.Remove(component);
				return;
			}
			target.destroyed = true;
		}

		static void CollectObjects(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children) CollectObjects(child.gameObjectRef, list);
		}

		static void Disable(Component c)
		{
			if (!c.enabledState) return;
			c.enabledState = false;
			Send(c, "OnDisable");
		}

		static void Kill(Component c)
		{
			if (c.destroyed) return;
			if (c.awoken) Send(c, "OnDestroy");
			c.destroyed = true;
			if (c is MonoBehaviour) StopRoutines(c);
		}

		internal static AsyncOperation QueueSceneOperation(string name, bool unload, LoadSceneMode mode)
		{
			var operation = new AsyncOperation();
			if (!unload && !builders.ContainsKey(name)) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
			sceneOperations.Add(new SceneOperation { operation = operation, name = name, unload = unload, mode = mode });
			return operation;
		}

		static void RunSceneOperations()
		{
			// Every queued load and unload finishes at the start of the next Frame, in one pass,
			// while Unity can spread an asynchronous load over several frames.
			SceneOperation[] pending = sceneOperations.ToArray();
			sceneOperations.Clear();
			foreach (SceneOperation op in pending)
			{
				if (op.unload) Unload(scenes.FirstOrDefault(s => s.name == op.name));
				else
				{
					Action build;
					if (builders.TryGetValue(op.name, out build)) Load(op.name, build, op.mode);
				}
				op.operation.done = true;
			}
		}

		static void Load(string name, Action build, LoadSceneMode mode)
		{
			var scene = new SceneData(name);
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject root in Roots(s => s != keptScene)) DestroyNow(root);
				foreach (SceneData s in scenes) s.loaded = false;
				scenes.Clear();
				activeScene = scene;
			}
			scenes.Add(scene);
			builderScene = scene;
			try
			{
				build();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			finally
			{
				builderScene = null;
			}
		}

		static void Unload(SceneData scene)
		{
			if (scene == null) return;
			if (scenes.Count == 1)
			{
				Debug.LogError("Unloading the last loaded scene " + scene.name + " is not supported.");
				return;
			}
			foreach (GameObject root in Roots(s => s == scene)) DestroyNow(root);
			scene.loaded = false;
			scenes.Remove(scene);
			if (activeScene == scene) activeScene = scenes[0];
		}

		static List<GameObject> Roots(Func<SceneData, bool> match)
		{
			return registry.OfType<Transform>().Where(t => !t.destroyed && (object)t.parentRef == null && t.gameObjectRef.sceneData != null && match(t.gameObjectRef.sceneData)).Select(t => t.gameObjectRef).ToList();
		}
	}
}
