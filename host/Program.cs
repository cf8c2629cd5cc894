// The start: `dotnet run --project host`, then one command a line (see README.md).
using System;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] _args)
		{
			GameHost.Start();
			// 1/60 s rounds to one frame, so the first status follows a single Engine.Frame.
			GameHost.Frames(1f / GameHost.FramesPerSecond);
			Console.WriteLine(GameHost.Status());
			string line;
			while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			{
				string output;
				try
				{
					output = GameHost.Execute(line);
				}
				catch (Exception exception)
				{
					// A failing command, such as one missing a word, prints its message and the
					// loop reads on.
					output = "error: " + exception.Message;
				}
				if (output != null && output.Length > 0)
				{
					Console.WriteLine(output);
				}
				Console.WriteLine(GameHost.Status());
			}
			// Stops the server that GameHost.Start started.
			Stubs.LeaderboardServer.LeaderboardServer.Stop();
			return 0;
		}
	}
}
