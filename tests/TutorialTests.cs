/*
 * Plays through the tutorials, the power-up and the pause screenshot. The tutorial test reads the
 * status lines the runs print, and Last returns the final one. The power test starts in process
 * with both tutorials done, moves rocks by hand, and checks the power's speed factors, its
 * on-screen band and collisions through drain and refill. The screenshot test checks the saved
 * file and the Android share calls the host logs.
 */
using System.IO;
using System.Linq;
using Host;
using Players;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TutorialTests
	{
		static string Last(string _output)
		{
			// Returns the final status line, the lines that start with core=. Last throws if there
			// is none.
			return _output.Split('\n').Last(l => l.StartsWith("core="));
		}

		[Fact]
		public void TutorialStepsRunInOrderWithTheirSaves()
		{
			// Right before left does not count: the left step ends, the right one still waits, nothing saved.
			string early = HostRun.NewDataDir();
			string first = HostRun.Run(early, "wait 8", "tap", "hold right 3", "hold left 3", "wait 1");
			Assert.EndsWith("game=Run score=0 points=0 universe=Garden menus=TutorialGame", Last(first));
			Assert.Null(HostRun.Pref(early, "TutorialMoveDone"));

			string data = HostRun.NewDataDir();
			// Left then right keeps the TutorialGame menu, and holding both adds PowerUp. After
			// the wait the Game menus replace the tutorial's while core stays Game/Tutorial, and
			// both steps are saved.
			string[] lines = HostRun.Run(data, "wait 8", "tap", "hold left 3", "hold right 3", "hold both 1", "wait 3").Split('\n').Where(l => l.StartsWith("core=")).ToArray();
			Assert.Equal("core=Game/Tutorial game=Run score=0 points=0 universe=Garden menus=TutorialGame", lines[3]);
			Assert.Equal("core=Game/Tutorial game=Run score=0 points=0 universe=Garden menus=TutorialGame,PowerUp", lines[4]);
			Assert.Equal("core=Game/Tutorial game=Run score=0 points=0 universe=Garden menus=TutorialGame,PowerUp", lines[5]);
			Assert.Matches("^core=Game/Tutorial game=Run .* menus=Game,ScoreGame,PowerUp$", lines[6]);
			Assert.Equal("1", HostRun.Pref(data, "TutorialMoveDone"));
			Assert.Equal("1", HostRun.Pref(data, "TutorialPowerDone"));
		}

		[Fact]
		public void PowerActivatesDrainsRefillsAndActsOnThePlayer()
		{
			string data = HostRun.NewDataDir();
			HostRun.SetPrefs(data, ("SettingsLoadGraphicsDetection", 0), ("TutorialMoveDone", 1), ("TutorialPowerDone", 1), ("Universe001Played", 1));
			HostRun.StartInProcess(data);
			GameHost.Execute("wait 3");
			GameHost.Execute("tap");
			GameHost.Execute("wait 1");
			Player player = Player.Instance;

			// The bar's help button pauses into the power's help clip, and back.
			GameHost.Execute("click PowerUp ButtonHelp");
			GameHost.Execute("wait 1");
			Assert.True(Cores.Game.Instance.OnStatePause);
			Assert.NotNull(player.Power.HelpClip);
			// The help menu's video player holds the power's own help clip.
			Assert.Same(player.Power.HelpClip, GameHost.Menu("PowerHelp").GetComponentInChildren<UnityEngine.Video.VideoPlayer>().clip);
			GameHost.Execute("click PowerHelp ButtonClose");
			GameHost.Execute("wait 4");
			Assert.True(Cores.Game.Instance.OnStateRun);

			Transform band = GameHost.Menu("PowerUp").transform.Cast<Transform>().First(t => t.name == "powerUpBand");
			// RockEast is kept for placing a collider on the head by hand, and RockBehind is moved
			// 100 units away.
			Transform rock = Object.FindObjectsOfType<DeathColliders.DeathCollider>().First(d => d.name == "RockEast").transform;
			Object.FindObjectsOfType<DeathColliders.DeathCollider>().First(d => d.name == "RockBehind").transform.position = new Vector3(100, 0, 0);
			Assert.Equal(1f, player.Power.PowerPercent);

			// Active: faster, and a death collider on the head does not kill.
			GameHost.Execute("hold both 0.5");
			// Half a second held drains the power to between 80 and 95 percent, doubles move and
			// rotation speed, and pulls the band's right offset in from 0.
			Assert.InRange(player.Power.PowerPercent, 0.8f, 0.95f);
			Assert.Equal(2f, player.SpeedMoveFactor);
			Assert.Equal(2f, player.SpeedRotationFactor);
			Assert.InRange(((RectTransform)band).offsetMax.x, -40f, -10f);
			// The rock is put on the collision center. The head is in collision, yet the round
			// stays in Run.
			rock.position = player.CollisionCenterPosition;
			GameHost.Frames(0.05f);
			Assert.True(player.InCollision);
			Assert.True(Cores.Game.Instance.OnStateRun);
			rock.position = new Vector3(-100, 0, 0);

			// Drained, then refilling: back to normal, and a press does nothing until it is full.
			GameHost.Execute("wait 3");
			// After 3 s the power is drained. A new hold leaves it between 5 and 15 percent, with
			// speed 1 and the band near -180, so the press does not turn it back on.
			GameHost.Execute("hold both 0.5");
			Assert.InRange(player.Power.PowerPercent, 0.05f, 0.15f);
			Assert.Equal(1f, player.SpeedMoveFactor);
			Assert.InRange(((RectTransform)band).offsetMax.x, -190f, -170f);
			// Ten seconds refill it to 1 and bring the band back to offset 0.
			GameHost.Execute("wait 10");
			Assert.Equal(1f, player.Power.PowerPercent);
			Assert.Equal(0f, ((RectTransform)band).offsetMax.x);

			// Collisions are back.
			rock.position = player.CollisionCenterPosition;
			GameHost.Frames(0.05f);
			// Without the power, the same collision ends Run.
			Assert.False(Cores.Game.Instance.OnStateRun);
		}

		[Fact]
		public void PauseScreenshotIsWrittenAndSharedThenBackResumes()
		{
			string data = HostRun.NewDataDir();
			HostRun.SetPrefs(data, ("SettingsLoadGraphicsDetection", 0), ("TutorialMoveDone", 1), ("TutorialPowerDone", 1), ("Universe001Played", 1));
			// Pauses, takes a screenshot from the Picture menu, then goes back and resumes.
			string output = HostRun.Run(data, "wait 3", "tap", "wait 0.5", "click Game ButtonPause", "wait 1", "click Picture ButtonScreenshot", "wait 4", "click Picture ButtonBack", "wait 4");
			// The screenshot is written to the persistent folder under the data directory.
			string path = System.IO.Path.Combine(data, "persistent", "SnakySnake_Screenshot.jpg");
			Assert.True(File.Exists(path));
			// The host logs Android calls: a File on the saved path, a chooser with the shown
			// title, and startActivity.
			Assert.Contains("[Android] new java.io.File(\"" + path + "\")", output);
			Assert.Contains("[Android] android.content.Intent.createChooser(android.content.Intent, \"My snake\")", output);
			Assert.Contains(".startActivity(", output);
			Assert.Contains("game=Pause", output);
			Assert.Matches("game=Run .* menus=Game,ScoreGame,PowerUp$", Last(output));
		}
	}
}
