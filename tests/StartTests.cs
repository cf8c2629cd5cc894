/*
 * Checks the first start's graphics benchmark and the rebuilding of a destroyed singleton. The
 * first test runs twice on one data directory: the first run goes through GraphicsDetection and
 * saves its result, and the second, after more prefs are added, skips it and opens on the saved
 * universe.
 */
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void FirstStartRunsTheBenchmarkThenASecondStartSkipsIt()
		{
			string data = HostRun.NewDataDir();
			string first = HostRun.Run(data, "wait 10");
			Assert.Contains("core=Load/GraphicsDetection", first);
			Assert.Contains("core=Ready/Tutorial game=Idle score=0 points=0 universe=Garden menus=Home\n", first);
			Assert.Equal("0", HostRun.Pref(data, "SettingsLoadGraphicsDetection"));
			Assert.NotNull(HostRun.Pref(data, "SettingsQuality"));

			// These prefs put the second start past the move tutorial and make Desert unlocked and
			// last.
			HostRun.SetPrefs(data, ("TutorialMoveDone", 1), ("Universe002Unlocked", 1), ("LastUniverseName", "Desert"));
			string second = HostRun.Run(data, "wait 10");
			Assert.DoesNotContain("GraphicsDetection", second);
			Assert.Contains("core=Ready/Default game=Idle score=0 points=0 universe=Desert menus=Home,ScoreCore\n", second);
		}

		[Fact]
		public void ASingletonDestroyedWithItsObjectIsMadeAgain()
		{
			string data = HostRun.NewDataDir();
			HostRun.SetPrefs(data, ("TutorialMoveDone", 1), ("SettingsLoadGraphicsDetection", 0), ("AppVersion", "0.8.5"));
			HostRun.StartInProcess(data);
			Host.GameHost.Execute("wait 3");
			Controlers.Controler controler = Controlers.Controler.Instance;
			UnityEngine.Object.Destroy(controler.gameObject);
			Host.GameHost.Execute("wait 0.1");

			// Assert.True on a Unity object checks that it exists and is not destroyed. The new
			// Instance must not be the destroyed one.
			Assert.True(Controlers.Controler.Instance);
			Assert.NotSame(controler, Controlers.Controler.Instance);
		}
	}
}
