/*
 * Checks the Switch menu where universes are chosen: selecting an unlocked one, buying a locked
 * one with payment declined or accepted, the NewLevel menu after a version change, and the hat
 * cosmetic. ToSwitch waits for home and opens the menu. Commands prepends it to a test's commands
 * for a separate run, and StartInSwitch runs it in process before the test body. DataDir sets the
 * base prefs and then the test's own, and Field reads a private field of the open Switch menu
 * through reflection.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class SwitchTests
	{
		static readonly string[] ToSwitch = { "wait 3", "click Home ButtonSwitch", "wait 1" };

		static string[] Commands(params string[] _then)
		{
			string[] commands = new string[ToSwitch.Length + _then.Length];
			ToSwitch.CopyTo(commands, 0);
			_then.CopyTo(commands, ToSwitch.Length);
			return commands;
		}

		static string DataDir(params (string key, object value)[] _prefs)
		{
			string data = HostRun.NewDataDir();
			HostRun.SetPrefs(data, ("TutorialMoveDone", 1), ("SettingsLoadGraphicsDetection", 0), ("AppVersion", "0.8.5"));
			HostRun.SetPrefs(data, _prefs);
			return data;
		}

		// The game started in this process through the host's own registration, on Garden, in the Switch menu.
		static void StartInSwitch(Action _test, params (string key, object value)[] _prefs)
		{
			HostRun.StartInProcess(DataDir(_prefs));
			foreach (string command in ToSwitch)
			{
				// Each step must succeed, or the test fails before its body runs.
				Assert.Null(Host.GameHost.Execute(command));
			}
			_test();
		}

		static T Field<T>(string _name)
		{
			return (T)typeof(Menus.Switch).GetField(_name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Host.GameHost.Menu("Switch"));
		}

		[Fact]
		public void SelectingAnUnlockedUniverseLoadsItAndSavesItAsTheLast()
		{
			string data = DataDir(("Universe002Unlocked", 1));
			// Next moves from Garden to Desert, whose dump shows the select button and no buy
			// button. Selecting it loads Desert and saves it as the last universe.
			string output = HostRun.Run(data, Commands("show Switch", "click Switch SelectNextItem", "show Switch", "click Switch ButtonSelect", "wait 5"));
			Assert.Contains("  titleText: Garden\n", output);
			Assert.Contains("  titleText: Desert\n  topText: TOP 0\n  buttonSelect: shown\n  buttonBuy: hidden\n", output);
			Assert.EndsWith("core=Ready/Default game=Idle score=0 points=0 universe=Desert menus=Home,ScoreCore\n", output);
			Assert.Equal("Desert", HostRun.Pref(data, "LastUniverseName"));
		}

		[Fact]
		public void AnUnpaidBuyShowsTheErrorAndUnlocksNothing()
		{
			string data = DataDir();
			// Two nexts reach Ice, which is locked here, so its dump shows the buy button and an
			// empty top text. The payment is declined, the count stays 1/3, and Ice's unlock pref
			// is not 1.
			string output = HostRun.Run(data, Commands("click Switch SelectNextItem", "click Switch SelectNextItem", "click Switch ButtonSelect", "show Switch"));
			Assert.Contains("  titleText: Ice\n  topText: \n  buttonSelect: hidden\n  buttonBuy: shown\n", output);
			Assert.Contains("Reason \"PaymentDeclined\"", output);
			Assert.Contains("numberOfUniverses: 1/3", output);
			Assert.NotEqual("1", HostRun.Pref(data, "Universe003Unlocked"));
		}

		[Fact]
		public void ABuySetToPayUnlocksTheUniverse()
		{
			StartInSwitch(delegate
			{
				// PayForTests makes the purchase go through. The finally clears it, so later tests
				// get declined payments again.
				StandardPurchasingModule.PayForTests = true;
				try
				{
					Host.GameHost.Execute("click Switch SelectNextItem");
					Host.GameHost.Execute("click Switch SelectNextItem");
					Host.GameHost.Execute("click Switch ButtonSelect");
				}
				finally
				{
					StandardPurchasingModule.PayForTests = false;
				}
				// After the buy, Ice is unlocked in the list and saved, the select button replaces
				// the buy button, and the count becomes 2/3.
				Assert.True(Cores.Core.Instance.UniverseList.SearchByName("Ice").Unlocked);
				Assert.Equal(1, PlayerPrefs.GetInt("Universe003Unlocked", 0));
				Assert.True(Field<GameObject>("buttonSelect").activeSelf);
				Assert.False(Field<GameObject>("buttonBuy").activeSelf);
				Assert.Equal("2/3", Field<Text>("numberOfUniverses").text);
			});
		}

		[Fact]
		public void AnOlderSavedVersionShowsNewLevelUntilContinue()
		{
			// A saved version older than the running one brings NewLevel up over home. Continue
			// closes it, and the running version is saved.
			string data = DataDir(("AppVersion", "0.8.3"));
			string output = HostRun.Run(data, "wait 3", "click NewLevel ButtonContinue", "wait 1");
			Assert.Contains("universe=Garden menus=Home,ScoreCore,NewLevel\n", output);
			Assert.EndsWith("core=Ready/Default game=Idle score=0 points=0 universe=Garden menus=Home,ScoreCore\n", output);
			Assert.Equal("0.8.5", HostRun.Pref(data, "AppVersion"));
		}

		[Fact]
		public void TheHatFollowsTheCosmeticRules()
		{
			StartInSwitch(delegate
			{
				// With Garden's cosmetic unlocked, the hat button works and the top text shows the
				// normal best score, 7. Turning the hat on switches it to the hard mode best, 42.
				Assert.True(Field<Button>("buttonHat").interactable);
				Assert.Equal("TOP 7", Field<Text>("topText").text);
				Host.GameHost.Execute("click Switch ButtonSwitchHat");
				Assert.True(Cores.Core.Instance.UniverseList.SearchByName("Garden").CosmeticActivated);
				Assert.Equal("TOP 42", Field<Text>("topText").text);

				// Desert has no cosmetic unlocked: the button is not interactable, the host's
				// click returns that message, and no cosmetic pref is written for Desert.
				Host.GameHost.Execute("click Switch SelectNextItem");
				Assert.False(Field<Button>("buttonHat").interactable);
				Assert.Equal("ButtonSwitchHat is not interactable", Host.GameHost.Execute("click Switch ButtonSwitchHat"));
				Assert.Equal(-1, PlayerPrefs.GetInt("Universe002CosmeticActivated", -1));
			}, ("Universe001CosmeticUnlocked", 1), ("Universe001BestScore", 7), ("Universe001_HardMode_BestScore", 42));
		}
	}
}
