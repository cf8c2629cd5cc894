/*
 * Wraps PlayerPrefs with one static setter and one getter per player setting. Every setter writes
 * its key and calls PlayerPrefs.Save at once, so the value is already on disk right after the
 * change. Booleans are stored as 1 or 0 and read back as "equal to 1", so any other stored number
 * reads as false. Language, Quality, Upscaling and Framerate choices are stored by their Name.
 * They are found again by matching that name against the type's static List, with the type's
 * Default as the fallback.
 */
using Cores.Settings;
using UnityEngine;

namespace Cores.Saves
{
	public class Setting
	{
		public static void SetVersion(string _value)
		{
			PlayerPrefs.SetString("AppVersion", _value);
			PlayerPrefs.Save();
		}

		public static string GetVersion()
		{
			// The "0.0.0" fallback is what AppVersion.Initiate compares against to tell a fresh
			// install from an upgrade.
			return PlayerPrefs.GetString("AppVersion", "0.0.0");
		}



		public static void SetVibratorEnable(bool _value)
		{
			PlayerPrefs.SetInt("SettingsVibratorEnable", _value == true ? 1 : 0);
			PlayerPrefs.Save();
		}

		public static bool GetVibratorEnable(bool _valueDefault)
		{
			// The caller's default is mapped to 1 or 0 so that an unset key returns that default;
			// Manager.Start passes true for the four toggles.
			return (PlayerPrefs.GetInt("SettingsVibratorEnable", _valueDefault == true ? 1 : 0) == 1);
		}

		public static void SetSoundEnable(bool _value)
		{
			PlayerPrefs.SetInt("SettingsSoundEnable", _value == true ? 1 : 0);
			PlayerPrefs.Save();
		}

		public static bool GetSoundEnable(bool _valueDefault)
		{
			return (PlayerPrefs.GetInt("SettingsSoundEnable", _valueDefault == true ? 1 : 0) == 1);
		}

		public static void SetMusicEnable(bool _value)
		{
			PlayerPrefs.SetInt("SettingsMusicEnable", _value == true ? 1 : 0);
			PlayerPrefs.Save();
		}

		public static bool GetMusicEnable(bool _valueDefault)
		{
			return (PlayerPrefs.GetInt("SettingsMusicEnable", _valueDefault == true ? 1 : 0) == 1);
		}

		public static void SetDecorEnable(bool _value)
		{
			PlayerPrefs.SetInt("SettingsDecorEnable", _value == true ? 1 : 0);
			PlayerPrefs.Save();
		}

		public static bool GetDecorEnable(bool _valueDefault)
		{
			return (PlayerPrefs.GetInt("SettingsDecorEnable", _valueDefault == true ? 1 : 0) == 1);
		}
		
		public static void SetLanguageDetection(bool _value)
		{
			PlayerPrefs.SetInt("SettingsLanguageDetection", _value == true ? 1 : 0);
			PlayerPrefs.Save();
		}

		public static bool GetLanguageDetection(bool _valueDefault)
		{
			return (PlayerPrefs.GetInt("SettingsLanguageDetection", _valueDefault == true ? 1 : 0) == 1);
		}

		public static void SetLanguage(Language _langue)
		{
			PlayerPrefs.SetString("SettingsLanguage", _langue.Name);
			PlayerPrefs.Save();
		}

		public static Language GetLanguage()
		{
			// An empty name means nothing was stored. A stored name that no entry in Language.List
			// matches also ends in Language.Default, for example after an entry's Name text is
			// changed. Renaming an entry therefore resets every player who had picked it.
			string name = PlayerPrefs.GetString("SettingsLanguage", string.Empty);

			if (name != string.Empty)
			{
				foreach(Language l in Language.List)
				{
					if (l.Name == name)
						return l;
				}
			}
			
			return Language.Default;
		}

		public static void SetLoadGraphicsDetection(bool _value)
		{
			PlayerPrefs.SetInt("SettingsLoadGraphicsDetection", _value == true ? 1 : 0);
			PlayerPrefs.Save();
		}
		
		public static bool GetLoadGraphicsDetection()
		{
			// Unlike the other toggles, this one takes no caller default: an unset key reads as
			// enabled.
			return (PlayerPrefs.GetInt("SettingsLoadGraphicsDetection", 1) == 1);
		}
		
		public static void SetQuality(Quality _quality)
		{
			PlayerPrefs.SetString("SettingsQuality", _quality.Name);
			PlayerPrefs.Save();
		}

		public static Quality GetQuality()
		{
			string name = PlayerPrefs.GetString("SettingsQuality", string.Empty);
			
			if (name != string.Empty)
			{
				foreach(Quality q in Quality.List)
				{
					if (q.Name == name)
						return q;
				}
			}
			
			return Quality.Default;
		}

		public static void SetUpscaling(Upscaling _upscaling)
		{
			PlayerPrefs.SetString("SettingsUpscaling", _upscaling.Name);
			PlayerPrefs.Save();
		}
		
		public static Upscaling GetUpscaling()
		{
			string name = PlayerPrefs.GetString("SettingsUpscaling", string.Empty);
			
			if (name != string.Empty)
			{
				foreach(Upscaling u in Upscaling.List)
				{
					if (u.Name == name)
						return u;
				}
			}
			
			return Upscaling.Default;
		}
		
		public static void SetFramerate(Framerate _framerate)
		{
			PlayerPrefs.SetString("SettingsFramerate", _framerate.Name);
			PlayerPrefs.Save();
		}
		
		public static Framerate GetFramerate()
		{
			string name = PlayerPrefs.GetString("SettingsFramerate", string.Empty);
			
			if (name != string.Empty)
			{
				foreach(Framerate f in Framerate.List)
				{
					if (f.Name == name)
						return f;
				}
			}
			
			return Framerate.Default;
		}
	}
}
