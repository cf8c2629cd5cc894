// Stand-in for Unity's Debug: each log is one line on standard output; drawing does nothing.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Write(Text(message)); }

		public static void LogWarning(object message) { Write("Warning: " + Text(message)); }

		public static void LogError(object message) { Write("Error: " + Text(message)); }

		public static void LogException(Exception exception)
		{
			// Only the first stack frame is kept; Unity logs the whole trace.
			string at = exception.StackTrace == null ? "" : " " + exception.StackTrace.Split('\n')[0].Trim();
			Write("Exception: " + exception.GetType().FullName + ": " + exception.Message + at);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true) { }

		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true) { }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		internal static void Write(string line) { Console.WriteLine(line.Replace("\r\n", " ").Replace('\n', ' ')); }
	}
}
