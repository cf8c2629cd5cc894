// Stand-in for Unity's ScriptableObject: data assets made with CreateInstance or read by Resources.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject instance = CreateRaw(type);
			Engine.Send(instance, "Awake");
			Engine.Send(instance, "OnEnable");
			return instance;
		}

		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

		internal static ScriptableObject CreateRaw(Type type)
		{
			var instance = (ScriptableObject)Activator.CreateInstance(type, true);
			Serial.Ensure(instance, 0);
			return instance;
		}
	}
}
