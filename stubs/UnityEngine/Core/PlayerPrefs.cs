// Stand-in for Unity's PlayerPrefs: typed keys kept as JSON in Engine.DataPath/PlayerPrefs.json, loaded lazily, written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Unity's PlayerPrefs also has HasKey and DeleteKey, and this stub has neither, so a single
	/// key can be overwritten but not removed.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath { get { return Path.Combine(Engine.DataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null) Load();
				return values;
			}
		}

		internal static void ClearCache() { values = null; }

		static void Load()
		{
			values = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(FilePath)))
				foreach (JsonProperty p in document.RootElement.EnumerateObject())
				{
					JsonElement value = p.Value.GetProperty("value");
					switch (p.Value.GetProperty("type").GetString())
					{
						case "int": values[p.Name] = value.GetInt32(); break;
						case "float": values[p.Name] = value.GetSingle(); break;
						default: values[p.Name] = value.GetString(); break;
					}
				}
		}

		public static void Save()
		{
			using (var stream = File.Create(FilePath))
			using (var writer = new Utf8JsonWriter(stream, Serial.WriterOptions(true)))
			{
				writer.WriteStartObject();
				foreach (KeyValuePair<string, object> pair in Values)
				{
					writer.WriteStartObject(pair.Key);
					if (pair.Value is int i)
					{
						writer.WriteString("type", "int");
						writer.WriteNumber("value", i);
					}
					else if (pair.Value is float f)
					{
						writer.WriteString("type", "float");
						writer.WriteNumber("value", f);
					}
					else
					{
						writer.WriteString("type", "string");
						writer.WriteString("value", (string)pair.Value);
					}
					writer.WriteEndObject();
				}
				writer.WriteEndObject();
			}
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			// The file is rewritten on every Set, while Unity keeps changes in memory until Save
			// is called or the application quits.
			Save();
		}

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is T typed ? typed : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }

		public static void SetFloat(string key, float value) { Set(key, value); }

		public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }

		public static int GetInt(string key) { return Get(key, 0); }

		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }

		public static float GetFloat(string key) { return Get(key, 0f); }

		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }

		public static string GetString(string key) { return Get(key, string.Empty); }

		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}
	}
}
