/*
 * Checks the social features: a round's score sent to the top list and read back after a Facebook
 * login, a cloud save restoring deleted prefs, a cancelled login, and an older cloud save that
 * leaves newer local points alone. AfterRound builds a command list that plays a round in Ice and
 * then the test's own commands. DataDir writes the usual prefs plus any given ones. StartAtHome
 * resets the Facebook and Play Games test state before an in-process start and resets Facebook
 * again afterwards, so a flag such as a cancelled login does not carry into the next test.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Cores.Saves;
using Facebook.Unity;
using GooglePlayGames;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class SocialTests
	{
		// A round in Ice (Universes/Contents/Planet) scores and ends within 9 s of the tap.
		static readonly string[] Round = { "wait 9", "tap", "wait 9" };

		/// <summary>
		/// Copies Round and then _then into one array, so a run plays the round before the test's
		/// commands.
		/// </summary>
		static string[] AfterRound(params string[] _then)
		{
			string[] commands = new string[Round.Length + _then.Length];
			Round.CopyTo(commands, 0);
			_then.CopyTo(commands, Round.Length);
			return commands;
		}

		/// <summary>
		/// The given prefs are set after the defaults, so a test can add keys or override them.
		/// </summary>
		static string DataDir(params (string key, object value)[] _prefs)
		{
			string data = HostRun.NewDataDir();
			HostRun.SetPrefs(data, ("TutorialMoveDone", 1), ("TutorialPowerDone", 1), ("SettingsLoadGraphicsDetection", 0), ("AppVersion", "0.8.5"),
				("Universe003Unlocked", 1), ("LastUniverseName", "Ice"));
			HostRun.SetPrefs(data, _prefs);
			return data;
		}

		// The game started in this process through the host's own registration, on the home screen.
		static void StartAtHome(Action _test, params (string key, object value)[] _prefs)
		{
			FB.ResetForTests();
			PlayGamesPlatform.ResetForTests();
			try
			{
				HostRun.StartInProcess(DataDir(_prefs));
				// Three seconds reaches home, and the wait must succeed before the body runs.
				Assert.Null(Host.GameHost.Execute("wait 3"));
				_test();
			}
			finally
			{
				FB.ResetForTests();
			}
		}

		[Fact]
		public void ARoundsScoreIsSentAndReadBackInTopsRows()
		{
			string output = HostRun.Run(DataDir(), AfterRound("click Death ButtonTop", "wait 0.5", "click FacebookConnect ButtonLogin", "wait 5", "show Top"));
			// Takes the score from the first Death line. It must be nonzero for the top-list check
			// to mean anything.
			string score = Regex.Match(output, "game=Death score=([0-9]+) ").Groups[1].Value;
			Assert.NotEqual("0", score);
			// Top's dump shows the local player's row with that same score.
			Assert.Contains("menus=Top\n  nameText: Local Player\n  scoreText: " + score + "\n", output);
		}

		[Fact]
		public void ACloudSaveIsLoadedIntoFreshPrefs()
		{
			string data = DataDir(("CoreScore", 1000));
			// A round followed by Continue raises the points above 1000. Deleting PlayerPrefs.json
			// then leaves only the cloud copy, and the next start restores the points and Ice's
			// unlock from it, while Desert's unlock, never set, stays unset.
			HostRun.Run(data, AfterRound("click Death ButtonContinue", "wait 5"));
			string points = HostRun.Pref(data, "CoreScore");
			Assert.True(int.Parse(points) > 1000);
			File.Delete(Path.Combine(data, "PlayerPrefs.json"));

			HostRun.Run(data, "wait 5");
			Assert.Equal(points, HostRun.Pref(data, "CoreScore"));
			Assert.Equal("1", HostRun.Pref(data, "Universe003Unlocked"));
			Assert.NotEqual("1", HostRun.Pref(data, "Universe002Unlocked"));
		}

		[Fact]
		public void ACancelledSignInLeavesFacebookConnectWithItsError()
		{
			StartAtHome(delegate
			{
				MenuBuilders.Manager.Instance.Loader<Menus.FacebookConnect>().Load();
				Host.GameHost.Execute("wait 1");
				// The login is set to cancel before the click. Afterwards the connect menu shows
				// its error, clicks work again, no one is logged in and Top was not loaded.
				FB.CancelLoginForTests = true;
				Assert.Null(Host.GameHost.Execute("click FacebookConnect ButtonLogin"));
				Host.GameHost.Execute("wait 1");
				Assert.True(Host.GameHost.Menu("FacebookConnect").GetComponent<Animator>().GetBool("ConnectError"));
				Assert.True(Utils.EventSystemManager.ClickEnabled());
				Assert.False(Cores.Socials.Manager.Instance.Logged);
				Assert.False(MenuBuilders.Manager.Instance.MenuIsLoaded<Menus.Top>());
			});
		}

		[Fact]
		public void AnOlderCloudSaveLeavesNewerLocalProgress()
		{
			StartAtHome(delegate
			{
				Cores.Saves.Clouds.Manager cloud = Cores.Saves.Clouds.Manager.Instance;
				bool? saved = null;
				bool? loaded = null;
				// The callbacks write into nullable flags. A flag still null after the wait fails
				// Assert.True and Assert.False, so this also checks that each callback ran.
				cloud.SaveData(_success => saved = _success);
				Host.GameHost.Execute("wait 0.5");
				Assert.True(saved);

				// After 500 points are saved to the cloud, local points go to 2000. The load then
				// reports false, and the local 2000 stays.
				User.SetCoreScore(2000);
				cloud.LoadData(_success => loaded = _success);
				Host.GameHost.Execute("wait 0.5");
				Assert.False(loaded);
				Assert.Equal(2000, User.GetCoreScore());
			}, ("CoreScore", 500));
		}
	}
}
