/*
 * Checks the settings menu: a saved toggle and dropdown, language changes and the first start's
 * system language, the credits, the hidden dev panel and the exit button. SavedData seeds prefs
 * with the move tutorial done, 1000 points and graphics detection off. Tests either open the menu
 * in process with OpenSettings and set its private controls through reflection, or run the game
 * with HostRun.Run and read the printed menu dumps. A second start on the same data directory
 * checks that choices are kept.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class SettingsTests
	{
		static string SavedData()
		{
			string data = HostRun.NewDataDir();
			HostRun.SetPrefs(data, ("TutorialMoveDone", 1), ("CoreScore", 1000), ("SettingsLoadGraphicsDetection", 0));
			return data;
		}

		// The start, in this process, on _dataDir, up to the end of its first frames.
		static void Start(string _dataDir, float _seconds)
		{
			HostRun.StartInProcess(_dataDir);
			Host.GameHost.Frames(_seconds);
		}

		static Menus.Settings OpenSettings(string _dataDir)
		{
			// Five seconds reaches home. The click must succeed (null result), and two more
			// seconds let Settings open before it is fetched by name.
			Start(_dataDir, 5f);
			Assert.Null(Host.GameHost.Execute("click Home ButtonSettings"));
			Host.GameHost.Frames(2f);
			return (Menus.Settings)Host.GameHost.Menu("Settings");
		}

		static T Field<T>(Menus.Settings _settings, string _name)
		{
			// Reads a private instance field by name. A wrong name makes GetField return null and
			// the call throw, and a wrong T fails the cast.
			return (T)typeof(Menus.Settings).GetField(_name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_settings);
		}

		static void Choose(Dropdown _dropdown, string _option)
		{
			// Selects by the option's shown text. An unknown text gives FindIndex -1.
			_dropdown.value = _dropdown.options.FindIndex(o => o.text == _option);
		}

		[Fact]
		public void AToggleAndADropdownAreSavedAppliedAndKeptForTheNextStart()
		{
			string data = SavedData();
			Menus.Settings settings = OpenSettings(data);
			GameObject ambient = Object.FindObjectsOfType<Ambiants.Ambient>().Single().gameObject;

			// Setting isOn and value directly goes through the controls' change handlers: the
			// ambient turns off and the frame rate changes at once.
			Field<Toggle>(settings, "musicToggle").isOn = false;
			Choose(Field<Dropdown>(settings, "framerateDropdown"), "30 FPS");
			Assert.False(ambient.activeSelf);
			Assert.Equal(30, Application.targetFrameRate);

			// A separate run on the same data shows both choices in its Settings dump, so they
			// were saved.
			string next = HostRun.Run(data, "wait 5", "click Home ButtonSettings", "wait 2", "show Settings");
			Assert.Contains("  musicToggle: False\n", next);
			Assert.Contains("  framerateDropdown: 30 FPS\n", next);
		}

		[Fact]
		public void ANewLanguageUpdatesTheTextsOnScreen()
		{
			string data = SavedData();
			Menus.Settings settings = OpenSettings(data);
			Text label = settings.GetComponentsInChildren<Text>().Single(t => t.name == "ButtonGraphicsDetectionLabel");
			Assert.Equal("Graphics detection", label.text);

			Choose(Field<Dropdown>(settings, "languageDropdown"), "Français");
			// The label changes with the language while the menu stays open.
			Assert.Equal("Détection graphique", label.text);
			// The language is saved under its shown name.
			Assert.Equal("Français", HostRun.Pref(data, "SettingsLanguage"));

			Choose(Field<Dropdown>(settings, "languageDropdown"), "Español");
			Assert.Equal("Detección gráfica", label.text);
		}

		[Fact]
		public void TheFirstStartTakesTheSystemLanguageAndLaterStartsKeepIt()
		{
			string data = SavedData();
			try
			{
				// The system language is set before each start. The finally restores English for
				// later tests in the process.
				Engine.SystemLanguage = SystemLanguage.French;
				Start(data, 1f);
				Assert.Same(Cores.Settings.Language.French, Cores.Settings.Manager.Instance.Language);

				// The second start sees German but keeps French, which the first start saved, as
				// the final pref check confirms.
				Engine.SystemLanguage = SystemLanguage.German;
				Start(data, 1f);
				Assert.Same(Cores.Settings.Language.French, Cores.Settings.Manager.Instance.Language);
			}
			finally
			{
				Engine.SystemLanguage = SystemLanguage.English;
			}
			Assert.Equal("Français", HostRun.Pref(data, "SettingsLanguage"));
		}

		[Fact]
		public void TheCreditsRollTheirPanelsInTurnThenGoBackToSettings()
		{
			// Credits are dumped twice, 3 s apart, and a last 3 s wait lets the menu close.
			string output = HostRun.Run(SavedData(), "wait 5", "click Home ButtonSettings", "wait 2", "click Settings ButtonCredits", "wait 1", "show Credits", "wait 3", "show Credits", "wait 3");
			string[] lines = output.Split('\n');
			// IndexOf on whole lines needs an exact match, including the two-space indent.
			int first = System.Array.IndexOf(lines, "  panelNumber: 0");
			int second = System.Array.IndexOf(lines, "  panelNumber: 1");
			Assert.True(first > 0 && second > first, output);
			// The last status line must be back at Settings.
			Assert.EndsWith("menus=Settings", lines.Last(l => l.StartsWith("core=")));
		}

		[Fact]
		public void FortyThreeQuickTapsOpenTheHiddenPanel()
		{
			// The 42 taps leave the menu in Settings mode, as the dump after them shows. The 43rd
			// switches it to Dev, where Give1000Points raises the saved 1000 points to 2000.
			string[] taps = Enumerable.Repeat("click Settings ButtonSwitchMenu", 42).ToArray();
			string output = HostRun.Run(SavedData(), new[] { "wait 5", "click Home ButtonSettings", "wait 2" }.Concat(taps).Concat(new[] { "show Settings", "click Settings ButtonSwitchMenu", "show Settings", "click Settings ButtonGive1000Points", "wait 2" }).ToArray());
			int settingsMode = output.IndexOf("  mode: Settings\n");
			int devMode = output.IndexOf("  mode: Dev\n");
			Assert.True(settingsMode > 0 && devMode > settingsMode, output);
			Assert.Contains("points=2000 universe=Garden menus=Settings\n", output);
		}

		[Fact]
		public void TheExitButtonSaysGoodbyeThenEndsTheRun()
		{
			string output = HostRun.Run(SavedData(), "wait 5", "click Home ButtonExit", "wait 3", "show Home");
			// ByeBye is added to the home menus, and tutoDesktop must not appear anywhere in the
			// output.
			Assert.Contains("menus=Home,ScoreCore,ByeBye\n", output);
			Assert.DoesNotContain("tutoDesktop", output);
		}
	}
}
