/*
 * Keeps per-universe progress in PlayerPrefs under keys built from the universe number padded to
 * three digits, plus the last universe name. Each setter saves immediately, and each getter falls
 * back to false or 0 when the key is unset.
 */
using UnityEngine;

namespace Cores.Saves
{
	public class Universe
	{
		public static void SetLastUniverseName(string _value)
		{
			PlayerPrefs.SetString("LastUniverseName", _value);
			PlayerPrefs.Save();
		}
		
		public static string GetLastUniverseName(string _valueDefault)
		{
			return PlayerPrefs.GetString("LastUniverseName", _valueDefault);
		}

		public static void SetUniverseUnlocked(int _universe, bool _value)
		{
			// Key example: universe 7 gives "Universe007Unlocked". The "000" format only pads, so
			// 1234 gives "Universe1234Unlocked".
			PlayerPrefs.SetInt("Universe"+_universe.ToString("000")+"Unlocked", _value == true ? 1 : 0);
			PlayerPrefs.Save();
		}
		
		public static bool GetUniverseUnlocked(int _universe)
		{
			return (PlayerPrefs.GetInt("Universe"+_universe.ToString("000")+"Unlocked", 0) == 1);
		}
		
		
		public static void SetUniverseCosmeticUnlocked(int _universe, bool _value)
		{
			PlayerPrefs.SetInt("Universe"+_universe.ToString("000")+"CosmeticUnlocked", _value == true ? 1 : 0);
			PlayerPrefs.Save();
		}
		
		public static bool GetUniverseCosmeticUnlocked(int _universe)
		{
			return (PlayerPrefs.GetInt("Universe"+_universe.ToString("000")+"CosmeticUnlocked", 0) == 1);
		}
		
		public static void SetUniverseCosmeticActivated(int _universe, bool _value)
		{
			PlayerPrefs.SetInt("Universe"+_universe.ToString("000")+"CosmeticActivated", _value == true ? 1 : 0);
			PlayerPrefs.Save();
		}
		
		public static bool GetUniverseCosmeticActivated(int _universe)
		{
			return (PlayerPrefs.GetInt("Universe"+_universe.ToString("000")+"CosmeticActivated", 0) == 1);
		}

		public static void SetUniverseBestScore(int _universe, bool _hard, int _value)
		{
			// Hard mode inserts "_HardMode_", so universe 7 keeps "Universe007BestScore" and
			// "Universe007_HardMode_BestScore" apart. The value is written as given; comparing it
			// against the old best is up to the caller.
			PlayerPrefs.SetInt("Universe"+_universe.ToString("000")+(_hard == true ? "_HardMode_" : string.Empty)+"BestScore", _value);
			PlayerPrefs.Save();
		}
		
		public static int GetUniverseBestScore(int _universe, bool _hard)
		{
			return PlayerPrefs.GetInt("Universe"+_universe.ToString("000")+(_hard == true ? "_HardMode_" : string.Empty)+"BestScore", 0);
		}
		
		public static bool UniversePowerUpPlayed(int _universe)
		{
			// Reads before writing, so the first call for a universe returns false and marks it,
			// and every later call returns true. No method here clears the flag.
			bool played = GetUniversePowerUpPlayed(_universe);
			SetUniversePowerUpPlayed(_universe);
			return played;
		}
		
		public static void SetUniversePowerUpPlayed(int _universe)
		{
			PlayerPrefs.SetInt("Universe"+_universe.ToString("000")+"Played", 1);
			PlayerPrefs.Save();
		}
		
		public static bool GetUniversePowerUpPlayed(int _universe)
		{
			return (PlayerPrefs.GetInt("Universe"+_universe.ToString("000")+"Played", 0) == 1);
		}
	}
}
