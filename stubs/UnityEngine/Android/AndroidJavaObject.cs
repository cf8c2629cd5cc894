// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass): a device that logs each call as one line and answers default values; an object answer is a new stand-in object, so chains of calls go on.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Log("new " + className, args);
		}

		// A class, or an object that a call answered: named after the call, not logged as a construction.
		protected AndroidJavaObject(string className, bool answered)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Log(className + "." + methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Log(className + "." + methodName, args);
			return Answer<T>(className + "." + methodName + "()");
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Log(className + "." + methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			Log(className + "." + methodName, args);
			return Answer<T>(className + "." + methodName + "()");
		}

		public T Get<T>(string fieldName)
		{
			Debug.Log("[Android] get " + className + "." + fieldName);
			return Answer<T>(className + "." + fieldName);
		}

		public T GetStatic<T>(string fieldName)
		{
			Debug.Log("[Android] get " + className + "." + fieldName);
			return Answer<T>(className + "." + fieldName);
		}

		public void Dispose() { }

		public override string ToString() { return className; }

		private static T Answer<T>(string name)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name, true);
			return default(T);
		}

		private static void Log(string call, object[] args)
		{
			Debug.Log("[Android] " + call + "(" + (args == null ? "null" : List(args)) + ")");
		}

		private static string List(Array values)
		{
			return string.Join(", ", values.Cast<object>().Select(Text));
		}

		private static string Text(object value)
		{
			if (value == null) return "null";
			if (value is string) return "\"" + value + "\"";
			if (value is Array array) return "[" + List(array) + "]";
			return value.ToString();
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true)
		{
			Debug.Log("[Android] class " + className);
		}
	}
}
