// Stand-in for Unity's JsonUtility: serialized fields to and from JSON through System.Text.Json.
using System;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		public static string ToJson(object obj) { return ToJson(obj, false); }

		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return string.Empty;
			using (var stream = new MemoryStream())
			{
				using (var writer = new Utf8JsonWriter(stream, Serial.WriterOptions(prettyPrint))) Serial.WriteObject(writer, obj, 0);
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			if (Serial.IsObject(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
			JsonDocument document;
			try
			{
				document = JsonDocument.Parse(json);
			}
			catch (JsonException e)
			{
				throw new ArgumentException("JSON parse error: " + e.Message);
			}
			using (document)
			{
				object result = Serial.New(type);
				Serial.ReadInto(result, document.RootElement, null);
				if (!type.IsValueType) Serial.Ensure(result, 0);
				return result;
			}
		}
	}
}
