using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	// Runs the start (host/) as a user does: a fresh process on a data folder, typed commands, its output.
	public static class HostRun
	{
		public static string NewDataDir()
		{
			return Directory.CreateTempSubdirectory("game-test-").FullName;
		}

		// Saved values that a start reads, written as the PlayerPrefs stand-in keeps them: ("CoreScore", 1000), ("LastUniverseName", "Desert").
		public static void SetPrefs(string _dataDir, params (string key, object value)[] _values)
		{
			string path = Path.Combine(_dataDir, "PlayerPrefs.json");
			System.Text.Json.Nodes.JsonObject prefs = File.Exists(path) ? (System.Text.Json.Nodes.JsonObject)System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(path)) : new System.Text.Json.Nodes.JsonObject();
			foreach ((string key, object value) in _values)
			{
				prefs[key] = new System.Text.Json.Nodes.JsonObject { ["type"] = value is string ? "string" : value is float ? "float" : "int", ["value"] = System.Text.Json.Nodes.JsonValue.Create(value) };
			}
			File.WriteAllText(path, prefs.ToJsonString());
		}

		public static string Pref(string _dataDir, string _key)
		{
			System.Text.Json.Nodes.JsonNode prefs = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Path.Combine(_dataDir, "PlayerPrefs.json")));
			return prefs[_key] == null ? null : prefs[_key]["value"].ToString();
		}

		// The start in this process, on _dataDir, through the host's own registration: for tests that look inside.
		public static Cores.Core StartInProcess(string _dataDir)
		{
			Engine.Reset();
			Engine.DataPath = _dataDir;
			Utils.EventSystemManager.EnableClick();
			return Host.GameHost.Start();
		}

		public static string Run(string _dataDir, params string[] _commands)
		{
			ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\"")
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				UseShellExecute = false,
			};
			start.Environment["UNITY_DATA_DIR"] = _dataDir;
			using (Process process = Process.Start(start))
			{
				process.StandardInput.Write(string.Join("\n", _commands) + "\nquit\n");
				process.StandardInput.Close();
				System.Threading.Tasks.Task<string> error = process.StandardError.ReadToEndAsync();
				string output = process.StandardOutput.ReadToEnd();
				if (!process.WaitForExit(300000))
				{
					process.Kill(true);
					throw new TimeoutException(output);
				}
				return output + error.Result;
			}
		}
	}
}
