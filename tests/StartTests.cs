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

			HostRun.SetPrefs(data, ("TutorialMoveDone", 1), ("Universe002Unlocked", 1), ("LastUniverseName", "Desert"));
			string second = HostRun.Run(data, "wait 10");
			Assert.DoesNotContain("GraphicsDetection", second);
			Assert.Contains("core=Ready/Default game=Idle score=0 points=0 universe=Desert menus=Home,ScoreCore\n", second);
		}
	}
}
