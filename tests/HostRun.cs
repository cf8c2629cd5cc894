using System;
using System.Diagnostics;
using System.IO;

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
