// Stand-in for Unity's serializer: which fields are serialized, reading and writing them as JSON, copying them, blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	// How references to engine objects are read from data; JsonUtility leaves them null.
	internal class ReadContext
	{
		internal bool properties;
		internal object givenTarget;
		internal HashSet<string> given;

		internal virtual Object Resolve(string text, Type type) { return null; }
	}

	internal static class Serial
	{
		const int MaxDepth = 10;

		static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static int blankDepth;

		internal static int filling;

		internal static readonly JsonDocumentOptions DocumentOptions = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };

		internal static JsonWriterOptions WriterOptions(bool indented)
		{
			return new JsonWriterOptions { Indented = indented, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		}

		internal static bool IsObject(Type t) { return typeof(Object).IsAssignableFrom(t); }

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		static Type ElementOf(Type t) { return t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0]; }

		static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || IsObject(t)) return true;
			if ((t.IsArray && t.GetArrayRank() == 1) || IsList(t))
			{
				Type e = ElementOf(t);
				return !e.IsArray && !IsList(e) && IsSerializable(e);
			}
			return IsPlain(t);
		}

		// A [Serializable] class or struct of the game or the stand-ins, or one of Unity's own structs (Vector3, Color...).
		internal static bool IsPlain(Type t)
		{
			if (t.IsAbstract || t.IsInterface || t.IsPointer || t.ContainsGenericParameters || typeof(Delegate).IsAssignableFrom(t) || IsObject(t)) return false;
			string ns = t.Namespace ?? string.Empty;
			if (ns == "System" || ns.StartsWith("System.")) return false;
			if (t.IsValueType && ns.StartsWith("UnityEngine")) return true;
			return t.IsDefined(typeof(SerializableAttribute), false) && (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null);
		}

		// Serialized fields, base classes first: public or [SerializeField], not static, readonly or [NonSerialized].
		internal static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] found;
			if (fields.TryGetValue(type, out found)) return found;
			var list = new List<FieldInfo>();
			var chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType) && t != typeof(Object); t = t.BaseType) chain.Insert(0, t);
			foreach (Type t in chain)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType)) list.Add(f);
			// Unity serializes no private field that lacks [SerializeField]. Here, a struct with
			// no field passing those rules has all its fields of serializable types taken instead,
			// private ones included.
			if (list.Count == 0 && type.IsValueType)
				list.AddRange(type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(f => IsSerializable(f.FieldType)));
			found = list.ToArray();
			fields[type] = found;
			return found;
		}

		static FieldInfo FindField(Type type, string name)
		{
			FieldInfo[] all = Fields(type);
			for (int i = all.Length - 1; i >= 0; i--)
				if (all[i].Name == name) return all[i];
			return null;
		}

		internal static object New(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : Activator.CreateInstance(t, true); }

		// Unity's serializer leaves no serialized class or list null: creates the missing ones.
		internal static void Ensure(object target, int depth)
		{
			if (depth > MaxDepth) return;
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				Type t = f.FieldType;
				if (IsObject(t) || t.IsValueType || t == typeof(string)) continue;
				object value = f.GetValue(target);
				if (value == null)
				{
					if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
					else if (IsList(t) || depth < MaxDepth) value = New(t);
					else continue;
					f.SetValue(target, value);
				}
				if (IsPlain(t)) Ensure(value, depth + 1);
			}
		}

		internal static Type ResolveType(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			Type found;
			if (types.TryGetValue(name, out found)) return found;
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			foreach (string prefix in new[] { "", "UnityEngine.", "UnityEngine.UI.", "UnityEngine.Video." })
			{
				foreach (Assembly assembly in assemblies)
				{
					found = assembly.GetType(prefix + name);
					if (found != null) break;
				}
				if (found != null) break;
			}
			types[name] = found;
			return found;
		}

		// Reads the members that the JSON object names into target; unknown names are ignored, as JsonUtility does.
		internal static void ReadInto(object target, JsonElement json, ReadContext context)
		{
			if (json.ValueKind != JsonValueKind.Object) return;
			Type type = target.GetType();
			foreach (JsonProperty p in json.EnumerateObject())
			{
				if (p.Name.StartsWith("$")) continue;
				FieldInfo f = FindField(type, p.Name);
				if (f != null)
				{
					f.SetValue(target, Read(f.FieldType, p.Value, f.GetValue(target), context));
					if (context != null && ReferenceEquals(target, context.givenTarget)) context.given.Add(p.Name);
					continue;
				}
				if (context == null || !context.properties) continue;
				PropertyInfo property = type.GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public);
				if (property != null && property.CanWrite && property.GetIndexParameters().Length == 0)
					property.SetValue(target, Read(property.PropertyType, p.Value, property.CanRead ? property.GetValue(target) : null, context));
			}
		}

		internal static object Read(Type t, JsonElement json, object existing, ReadContext context)
		{
			JsonValueKind kind = json.ValueKind;
			if (IsObject(t)) return kind == JsonValueKind.String && context != null ? context.Resolve(json.GetString(), t) : null;
			if (kind == JsonValueKind.Null) return t.IsValueType ? existing ?? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return kind == JsonValueKind.String ? json.GetString() : json.GetRawText();
			if (t == typeof(bool)) return kind == JsonValueKind.True || (kind == JsonValueKind.Number && json.GetDouble() != 0);
			if (t.IsEnum)
			{
				if (kind == JsonValueKind.String) return Enum.Parse(t, json.GetString(), true);
				return kind == JsonValueKind.Number ? Enum.ToObject(t, json.GetInt64()) : existing;
			}
			if (t == typeof(char)) return kind == JsonValueKind.String && json.GetString().Length > 0 ? json.GetString()[0] : existing;
			if (t.IsPrimitive)
			{
				if (kind != JsonValueKind.Number) return existing;
				long whole;
				if (t != typeof(float) && t != typeof(double)) return Convert.ChangeType(json.TryGetInt64(out whole) ? whole : (long)json.GetDouble(), t);
				return Convert.ChangeType(json.GetDouble(), t);
			}
			if (t.IsArray || IsList(t))
			{
				if (kind != JsonValueKind.Array) return existing;
				Type e = ElementOf(t);
				var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(e));
				foreach (JsonElement item in json.EnumerateArray()) list.Add(Read(e, item, null, context));
				if (!t.IsArray) return list;
				Array array = Array.CreateInstance(e, list.Count);
				list.CopyTo(array, 0);
				return array;
			}
			if (kind == JsonValueKind.Number && t.IsValueType)
			{
				MethodInfo implicitOp = t.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == t && m.GetParameters()[0].ParameterType == typeof(int));
				return implicitOp != null ? implicitOp.Invoke(null, new object[] { json.GetInt32() }) : existing;
			}
			if (kind != JsonValueKind.Object || !IsPlain(t)) return existing;
			object instance = existing ?? New(t);
			ReadInto(instance, json, context);
			return instance;
		}

		internal static void WriteObject(Utf8JsonWriter writer, object value, int depth)
		{
			writer.WriteStartObject();
			foreach (FieldInfo f in Fields(value.GetType()))
			{
				writer.WritePropertyName(f.Name);
				WriteValue(writer, f.FieldType, f.GetValue(value), depth);
			}
			writer.WriteEndObject();
		}

		static void WriteValue(Utf8JsonWriter writer, Type t, object value, int depth)
		{
			if (IsObject(t))
			{
				writer.WriteStartObject();
				writer.WriteNumber("instanceID", (Object)value ? ((Object)value).GetInstanceID() : 0);
				writer.WriteEndObject();
			}
			else if (t == typeof(string)) writer.WriteStringValue((string)value ?? string.Empty);
			else if (t == typeof(bool)) writer.WriteBooleanValue((bool)value);
			else if (t == typeof(char)) writer.WriteStringValue(value.ToString());
			else if (t.IsEnum) writer.WriteNumberValue(Convert.ToInt64(value));
			else if (t == typeof(float)) writer.WriteNumberValue(float.IsFinite((float)value) ? (float)value : 0f);
			else if (t == typeof(double)) writer.WriteNumberValue(double.IsFinite((double)value) ? (double)value : 0.0);
			else if (t == typeof(ulong)) writer.WriteNumberValue((ulong)value);
			else if (t.IsPrimitive) writer.WriteNumberValue(Convert.ToInt64(value));
			else if (t.IsArray || IsList(t))
			{
				writer.WriteStartArray();
				if (value != null)
					foreach (object item in (IEnumerable)value) WriteValue(writer, ElementOf(t), item, depth);
				writer.WriteEndArray();
			}
			else if (depth >= MaxDepth)
			{
				writer.WriteStartObject();
				writer.WriteEndObject();
			}
			else WriteObject(writer, value ?? New(t), depth + 1);
		}

		// Copies serialized fields for Instantiate: classes and lists deeply, references into the copied hierarchy remapped.
		internal static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth = 0)
		{
			foreach (FieldInfo f in Fields(source.GetType())) f.SetValue(target, Copy(f.FieldType, f.GetValue(source), map, depth));
		}

		static object Copy(Type t, object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null) return null;
			Object reference = value as Object;
			if ((object)reference != null)
			{
				Object mapped;
				return map.TryGetValue(reference, out mapped) ? mapped : reference;
			}
			if (t.IsArray || IsList(t))
			{
				Type e = ElementOf(t);
				var items = ((IEnumerable)value).Cast<object>().Select(item => Copy(e, item, map, depth)).ToList();
				if (t.IsArray)
				{
					Array array = Array.CreateInstance(e, items.Count);
					for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
					return array;
				}
				var list = (IList)Activator.CreateInstance(t);
				foreach (object item in items) list.Add(item);
				return list;
			}
			if (t.IsValueType || value is string || depth >= MaxDepth) return value;
			object copy = New(value.GetType());
			CopyFields(value, copy, map, depth + 1);
			return copy;
		}

		// Gives each empty engine-object field of a script a blank object of its type, as missing art; fields the data named are left alone.
		internal static void FillBlanks(Component owner, HashSet<string> given)
		{
			// Unity leaves an unassigned object-reference field of a script null. Here, for a
			// MonoBehaviour only, each such field the data did not name gets a new object. A
			// GameObject or component type gets a new child GameObject of the owner carrying that
			// component. Any other type gets a new ScriptableObject, made through CreateInstance
			// so Awake and OnEnable are sent, or another new instance. Non-null nested plain class
			// fields are filled the same way, up to five levels deep.
			if (blankDepth >= 3 || !(owner is MonoBehaviour)) return;
			blankDepth++;
			filling++;
			try
			{
				Fill(owner, owner, given, 0);
			}
			finally
			{
				filling--;
				blankDepth--;
			}
		}

		static void Fill(Component owner, object target, HashSet<string> given, int depth)
		{
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				if (given != null && given.Contains(f.Name)) continue;
				Type t = f.FieldType;
				object value = f.GetValue(target);
				if (IsObject(t))
				{
					if (value == null) f.SetValue(target, Blank(owner, t, f.Name));
				}
				else if (value != null && !t.IsValueType && depth < 5 && IsPlain(t)) Fill(owner, value, null, depth + 1);
			}
		}

		static Object Blank(Component owner, Type t, string name)
		{
			if (t.IsAbstract) return null;
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				var go = new GameObject(name, t == typeof(RectTransform) ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
				go.transform.SetParent(owner.transform, false);
				if (t == typeof(GameObject)) return go;
				if (typeof(Transform).IsAssignableFrom(t)) return go.transform;
				return go.AddComponent(t);
			}
			try
			{
				return typeof(ScriptableObject).IsAssignableFrom(t) ? ScriptableObject.CreateInstance(t) : (Object)Activator.CreateInstance(t, true);
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
