// Stand-in for Unity's Resources: assets read from <ResourcesPath>/<path>.json (ScriptableObjects, prefabs, other engine objects).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Only Load is offered; Unity's Resources also has LoadAll, LoadAsync, UnloadAsset and
	/// UnloadUnusedAssets.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = LoadAsset(path);
			if (!asset) return null;
			if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
			if (asset is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
			return null;
		}

		internal static void ClearCache() { cache.Clear(); }

		static Object LoadAsset(string path)
		{
			Object asset;
			if (cache.TryGetValue(path, out asset) && asset) return asset;
			string file = Path.Combine(Engine.ResourcesPath, path + ".json");
			if (!File.Exists(file)) return null;
			try
			{
				using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file), Serial.DocumentOptions))
					return Prefabs.Build(document.RootElement, path, loaded => cache[path] = loaded);
			}
			catch (JsonException e)
			{
				Debug.LogError("Resources: " + file + ": " + e.Message);
				return null;
			}
		}
	}

	// Builds an asset from its JSON description. A prefab is a GameObject asset: in no scene, it gets no messages.
	internal sealed class Prefabs : ReadContext
	{
		readonly List<GameObject> objects = new List<GameObject>();
		readonly List<(Component component, JsonElement json)> pending = new List<(Component, JsonElement)>();

		Prefabs() { properties = true; }

		internal static Object Build(JsonElement json, string path, Action<Object> register)
		{
			string typeName = json.ValueKind == JsonValueKind.Object && json.TryGetProperty("$type", out JsonElement t) ? t.GetString() : null;
			Type type = Serial.ResolveType(typeName);
			if (type == null || !Serial.IsObject(type) || typeof(Component).IsAssignableFrom(type))
			{
				Debug.LogError("Resources: unknown asset type '" + typeName + "' in " + (path ?? "a prefab description"));
				return null;
			}
			string fileName = path == null ? "" : path.Substring(path.LastIndexOf('/') + 1);
			var context = new Prefabs();
			Engine.assetDepth++;
			try
			{
				if (type == typeof(GameObject))
				{
					GameObject root = context.BuildObject(json, null, fileName);
					register?.Invoke(root);
					context.Finish();
					return root;
				}
				Object asset = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateRaw(type) : (Object)Activator.CreateInstance(type, true);
				asset.name = fileName;
				register?.Invoke(asset);
				Serial.ReadInto(asset, json, context);
				if (asset is ScriptableObject)
				{
					Engine.Send(asset, "Awake");
					Engine.Send(asset, "OnEnable");
				}
				return asset;
			}
			finally
			{
				Engine.assetDepth--;
			}
		}

		GameObject BuildObject(JsonElement json, Transform parent, string defaultName)
		{
			JsonElement value, components;
			string name = json.TryGetProperty("name", out value) && value.ValueKind == JsonValueKind.String ? value.GetString() : defaultName;
			bool hasComponents = json.TryGetProperty("components", out components) && components.ValueKind == JsonValueKind.Array;
			bool rect = hasComponents && components.EnumerateArray().Any(c => c.TryGetProperty("$type", out JsonElement ct) && Serial.ResolveType(ct.GetString()) == typeof(RectTransform));
			var go = new GameObject(name, rect ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			objects.Add(go);
			if ((object)parent != null) go.transform.Link(parent);
			if (json.TryGetProperty("layer", out value))
				go.layer = value.ValueKind == JsonValueKind.Number ? value.GetInt32() : Math.Max(0, Array.IndexOf(Engine.LayerNames, value.GetString()));
			if (json.TryGetProperty("tag", out value) && value.ValueKind == JsonValueKind.String) go.tag = value.GetString();
			if (json.TryGetProperty("active", out value)) go.activeSelfValue = value.ValueKind != JsonValueKind.False;
			if (json.TryGetProperty("position", out value)) go.transform.localPosition = (Vector3)Serial.Read(typeof(Vector3), value, go.transform.localPosition, this);
			if (hasComponents)
			{
				var claimed = new HashSet<Component>();
				foreach (JsonElement entry in components.EnumerateArray())
				{
					string typeName = entry.TryGetProperty("$type", out value) ? value.GetString() : null;
					Type type = Serial.ResolveType(typeName);
					if (type == null || !typeof(Component).IsAssignableFrom(type))
					{
						Debug.LogWarning("Resources: unknown component type '" + typeName + "' on " + name);
						continue;
					}
					Component component = go.components.FirstOrDefault(c => c.GetType() == type && !claimed.Contains(c)) ?? go.AddComponent(type);
					if ((object)component == null) continue;
					claimed.Add(component);
					pending.Add((component, entry));
				}
			}
			if (json.TryGetProperty("children", out value) && value.ValueKind == JsonValueKind.Array)
				foreach (JsonElement child in value.EnumerateArray()) BuildObject(child, go.transform, "GameObject");
			return go;
		}

		// Fields are read once the whole hierarchy exists, so that "#Name" finds any object of it.
		void Finish()
		{
			var given = new List<HashSet<string>>();
			foreach ((Component component, JsonElement json) in pending)
			{
				givenTarget = component;
				this.given = new HashSet<string>();
				given.Add(this.given);
				Serial.ReadInto(component, json, this);
			}
			givenTarget = null;
			for (int i = 0; i < pending.Count; i++) Serial.FillBlanks(pending[i].component, given[i]);
		}

		internal override Object Resolve(string text, Type type)
		{
			if (text.StartsWith("@")) return Resources.Load(text.Substring(1), type);
			if (!text.StartsWith("#")) return null;
			GameObject go = objects.FirstOrDefault(o => o.name == text.Substring(1));
			if ((object)go == null) return null;
			if (type.IsInstanceOfType(go)) return go;
			return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
		}
	}
}
