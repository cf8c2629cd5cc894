/*
 * Drives the game through host text commands, or in process, to check one Ice round end to end:
 * scoring, death and Continue, pause, focus loss, effect cameras, food respawn and universe
 * reloads. IceData seeds each test with a fresh data directory whose prefs mark both tutorials
 * done, turn graphics detection off and make Ice the last universe. A test then either runs the
 * game with HostRun.Run and reads its printed status lines, or starts it with
 * HostRun.StartInProcess and inspects live singletons between GameHost.Execute calls. Status lines
 * read game=State score=N points=P universe=U menus=..., and LastScore parses the score from them.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	// A round in the Ice universe (Universes/Contents/Planet: radius 2, a rock on the snake's way round).
	public class RoundTests
	{
		/// <summary>
		/// Each call makes a new directory, so tests share no saved state. The starting CoreScore
		/// of 1000 is why later checks expect points to equal 1000 plus the round's score.
		/// </summary>
		static string IceData()
		{
			string data = HostRun.NewDataDir();
			HostRun.SetPrefs(data, ("TutorialMoveDone", 1), ("TutorialPowerDone", 1), ("SettingsLoadGraphicsDetection", 0), ("AppVersion", "0.8.5"),
				("CoreScore", 1000), ("Universe003Unlocked", 1), ("LastUniverseName", "Ice"));
			return data;
		}

		/// <summary>
		/// Returns the score on the last status line in state _state, since the score grows through
		/// a round: Run lines with score=3 then score=7 give 7. The test fails if no such line
		/// exists. The trailing space in the pattern ends the digits at the score field.
		/// </summary>
		static int LastScore(string _output, string _state)
		{
			MatchCollection matches = Regex.Matches(_output, "game=" + _state + " score=(\\d+) ");
			Assert.NotEmpty(matches);
			return int.Parse(matches[matches.Count - 1].Groups[1].Value);
		}

		[Fact]
		public void ARoundEatsScoresDiesAndPlaysAgain()
		{
			string data = IceData();
			// The first wait reaches home before the tap starts the round. show ScoreGame prints
			// the in-game score display, the 6 s wait lets the round end in Death, and Continue
			// returns home.
			string output = HostRun.Run(data, "wait 9", "tap", "wait 3", "show ScoreGame", "wait 6", "click Death ButtonContinue", "wait 5");

			int running = LastScore(output, "Run");
			Assert.True(running > 0, output);
			// The in-game score text is padded to three digits, so a running score of 7 shows as
			// gameScore: 007.
			Assert.Contains("gameScore: " + running.ToString("000"), output);

			int score = LastScore(output, "Death");
			// At death the round's score is added to the starting points: with a score of 12 the
			// line reads points=1012.
			Assert.Contains("game=Death score=" + score + " points=" + (1000 + score) + " universe=Ice menus=Death,", output);
			// The round is saved as Ice's best score, one game is counted, and more than a second
			// of play time is recorded.
			Assert.Equal(score.ToString(), HostRun.Pref(data, "Universe003BestScore"));
			Assert.Equal("1", HostRun.Pref(data, "NumberGame"));
			// PlayingTime is parsed in the invariant culture, so a dot decimal reads the same
			// whatever the machine's locale.
			Assert.True(float.Parse(HostRun.Pref(data, "PlayingTime"), CultureInfo.InvariantCulture) > 1f);
			Assert.Equal((1000 + score).ToString(), HostRun.Pref(data, "CoreScore"));

			// The output ends back home, with the round Idle and at score 0 but the new points
			// kept.
			Assert.EndsWith("core=Ready/Default game=Idle score=0 points=" + (1000 + score) + " universe=Ice menus=Home,ScoreCore", output.TrimEnd());
		}

		[Fact]
		public void PauseHoldsTheRoundUntilTheCountdownResumesIt()
		{
			// During the 20 s in Pause the score stays 0 and the Picture menu stays up. Back goes
			// through OnResume with the PauseCounter menu before Run returns.
			string output = HostRun.Run(IceData(), "wait 9", "tap", "wait 1", "click Game ButtonPause", "wait 20", "click Picture ButtonBack", "wait 4");

			Assert.Contains("game=Pause score=0 points=1000 universe=Ice menus=Picture", output);
			Assert.Contains("game=OnResume score=0 points=1000 universe=Ice menus=PauseCounter", output);
			// The Run score is read from the same output, so this checks only that a Run line with
			// the Game menus comes last, whatever score it reached.
			Assert.EndsWith("game=Run score=" + LastScore(output, "Run") + " points=1000 universe=Ice menus=Game,ScoreGame", output.TrimEnd());
		}

		[Fact]
		public void AutoPauseKeepsTheGameClockStill()
		{
			HostRun.StartInProcess(IceData());
			GameHost.Execute("wait 9");
			GameHost.Execute("tap");
			GameHost.Execute("wait 1");
			Assert.Equal(Cores.Game.States.Run, Cores.Game.Instance.State);

			// The clocks are read after focus is lost and compared after 3 s: in AutoPause neither
			// Current nor CurrentPlay may move.
			GameHost.Execute("focus false");
			float current = Cores.Games.Time.Current;
			float play = Cores.Games.Time.CurrentPlay;
			GameHost.Execute("wait 3");
			Assert.Equal(Cores.Game.States.AutoPause, Cores.Game.Instance.State);
			Assert.Equal(current, Cores.Games.Time.Current);
			Assert.Equal(play, Cores.Games.Time.CurrentPlay);

			// Once focus returns and 4 s pass, Run is back and the play clock has moved on.
			GameHost.Execute("focus true");
			GameHost.Execute("wait 4");
			Assert.Equal(Cores.Game.States.Run, Cores.Game.Instance.State);
			Assert.True(Cores.Games.Time.CurrentPlay > play);
		}

		[Fact]
		public void FocusLostWhileARoundStartsHoldsItInAutoPause()
		{
			HostRun.StartInProcess(IceData());
			GameHost.Execute("wait 9");
			GameHost.Execute("tap");
			// Right after the tap the round is still in OnStart, so focus is lost before Run
			// begins.
			Assert.Equal(Cores.Game.States.OnStart, Cores.Game.Instance.State);

			GameHost.Execute("focus false");
			GameHost.Execute("wait 3");
			Assert.Equal(Cores.Game.States.AutoPause, Cores.Game.Instance.State);

			GameHost.Execute("focus true");
			GameHost.Execute("wait 4");
			Assert.Equal(Cores.Game.States.Run, Cores.Game.Instance.State);
		}

		[Fact]
		public void TheCamsImageEffectsMakeTheirHelperCamerasAgainWhenEnabledAgain()
		{
			HostRun.StartInProcess(IceData());
			GameHost.Execute("wait 9");
			Cores.Cameras.Cam cam = Cores.Cameras.Cam.Instance;
			// Each effect is turned off, given time to react, and turned back on.
			foreach (Behaviour effect in new Behaviour[] { cam.GetComponent<Cores.Cameras.ImageEffects.Ghost>(), cam.GetComponent<SmartOutlines.SmartOutline>() })
			{
				effect.enabled = false;
				GameHost.Execute("wait 0.1");
				effect.enabled = true;
			}
			GameHost.Execute("wait 0.1");
			// Counting inactive children too, exactly two TempCam cameras must exist for the two
			// effects after each was re-enabled.
			Assert.Equal(2, cam.GetComponentsInChildren<Camera>(true).Count(c => c.name == "TempCam"));
		}

		[Fact]
		public void AnEatenFoodComesBackWithItsEatObjectOnIt()
		{
			HostRun.StartInProcess(IceData());
			GameHost.Execute("wait 9");
			GameHost.Execute("tap");
			GameHost.Execute("wait 5");
			// A positive score means at least one food was eaten within the 5 s.
			Assert.True(Cores.Game.Instance.Score > 0);

			// Waiting or in game, not being eaten: the eat object (a blank child) sits on its food.
			foreach (Foods.Food food in Foods.Manager.Instance.GetComponentsInChildren<Foods.Food>(true).Where(f => !f.gameObject.activeSelf || f.GetComponent<Collider>().enabled))
			{
				// Child 0 is taken as the eat object. Its local position must be zero to three
				// decimals, so a food that was eaten and came back has its eat object back on it.
				Assert.Equal(0f, food.transform.GetChild(0).localPosition.magnitude, 3);
			}
		}

		[Fact]
		public void AReloadedUniverseTakesItsFoodAway()
		{
			HostRun.StartInProcess(IceData());
			GameHost.Execute("wait 9");
			GameHost.Execute("tap");
			GameHost.Execute("wait 2");
			Assert.NotEmpty(Object.FindObjectsOfType<Foods.Food>());

			// The default universe is loaded directly rather than through a command. After 3 s a
			// universe is current again and no Food from the round remains.
			Cores.Core.Instance.LoadUniverseDefault();
			GameHost.Execute("wait 3");
			Assert.True(Cores.Core.Instance.CurrentUniverse);
			Assert.Empty(Object.FindObjectsOfType<Foods.Food>());
		}

		[Fact]
		public void AUniverseReloadedAfterADeathHasItsOwnMusicAndInstances()
		{
			HostRun.StartInProcess(IceData());
			// Execute returns null on success, so any message fails the test at the command that
			// produced it.
			foreach (string command in new[] { "wait 9", "tap", "wait 10", "click Death ButtonContinue", "wait 5", "click Home ButtonSettings", "wait 2" })
			{
				Assert.Null(GameHost.Execute(command));
			}
			// After a death, Continue and the reload, exactly one Universe, Player and
			// Foods.Manager exist, and each Instance is that live object.
			Assert.Same(Object.FindObjectsOfType<Universes.Universe>().Single(), Universes.Universe.Instance);
			Assert.Same(Object.FindObjectsOfType<Players.Player>().Single(), Players.Player.Instance);
			Assert.Same(Object.FindObjectsOfType<Foods.Manager>().Single(), Foods.Manager.Instance);

			// Single fails if two ambients exist. The music toggle must switch this one off and
			// then back on.
			GameObject ambient = Object.FindObjectsOfType<Ambiants.Ambient>().Single().gameObject;
			GameHost.Execute("click Settings musicToggle");
			Assert.False(ambient.activeSelf);
			GameHost.Execute("click Settings musicToggle");
			Assert.True(ambient.activeSelf);
		}
	}
}
