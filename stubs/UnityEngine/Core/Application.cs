// Stand-in for Unity's Application: fixed platform, host-set version/identifier/language (Engine.Version, Engine.Identifier, Engine.SystemLanguage), OpenURL logged, Quit flagged.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		French = 14,
		German = 15,
		Indonesian = 20,
		Italian = 21,
		Japanese = 22,
		Korean = 23,
		Portuguese = 28,
		Russian = 30,
		Spanish = 34,
		Thai = 36,
		ChineseSimplified = 40,
		ChineseTraditional = 41,
		Unknown = 42
	}

	public static class Application
	{
		public static string version { get { return Engine.Version; } }

		public static string identifier { get { return Engine.Identifier; } }

		public static SystemLanguage systemLanguage { get { return Engine.SystemLanguage; } }

		/// <summary>
		/// Always Android here; Unity reports the platform it actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static bool isPlaying { get { return true; } }

		public static int targetFrameRate { get; set; } = -1;

		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

		public static string persistentDataPath
		{
			get
			{
				string path = Engine.DataPath + "/persistent";
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void OpenURL(string url) { Debug.Write("OpenURL " + url); }

		/// <summary>
		/// Only sets a flag; a Unity player would close, while here the next Frame runs as usual.
		/// </summary>
		public static void Quit() { Engine.QuitRequested = true; }
	}
}
