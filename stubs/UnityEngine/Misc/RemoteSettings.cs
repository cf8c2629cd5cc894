// Stand-in for Unity's RemoteSettings: values that the host or a test gives instead of a server; an update request answers at once.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class RemoteSettings
	{
		public delegate void UpdatedEventHandler();

		public static event UpdatedEventHandler Updated;

		// Stand-in only: the values the server would send.
		public static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

		public static void CallOnUpdate()
		{
			Updated?.Invoke();
		}

		public static bool GetBool(string key, bool defaultValue = false)
		{
			return Values.TryGetValue(key, out object value) && value is bool b ? b : defaultValue;
		}
	}
}
