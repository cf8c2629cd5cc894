/*
 * Stores per-install user state in PlayerPrefs: the identifier string, one-shot flags for
 * tutorials, prompts and connection attempts, and running counters and timestamps. Each write
 * calls PlayerPrefs.Save. Several key names differ from their method names, such as "FirstGame",
 * "RateGame" and "SharingPicture". Renaming a key would make existing saves read as unset.
 */
using UnityEngine;

namespace Cores.Saves
{
	public class User
	{
		public static void SetUuid(string _value)
		{
			PlayerPrefs.SetString("Uuid", _value);
			PlayerPrefs.Save();
		}
		
		public static string GetUuid(string _valueDefault)
		{
			// Data.InitUuidAndKey passes an empty default and treats an empty result as "no
			// identifier yet".
			return PlayerPrefs.GetString("Uuid", _valueDefault);
		}
		
		
		public static void SetUuidAlreadyConnected(bool _value)
		{
			PlayerPrefs.SetInt("UuidAlreadyConnected", _value == true ? 1 : 0);
			PlayerPrefs.Save();
		}
		
		/// <summary>
		/// This flag, CloudAlreadyRequested and the tutorial flags all default to 0, so a new
		/// install reads every one of them as not yet done.
		/// </summary>
		public static bool GetUuidAlreadyConnected()
		{
			return (PlayerPrefs.GetInt("UuidAlreadyConnected", 0) == 1);
		}
		
		public static void SetCloudAlreadyRequested(bool _value)
		{
			PlayerPrefs.SetInt("CloudAlreadyRequested", _value == true ? 1 : 0);
			PlayerPrefs.Save();
		}
		
		public static bool GetCloudAlreadyRequested()
		{
			return (PlayerPrefs.GetInt("CloudAlreadyRequested", 0) == 1);
		}

		public static void SetTutorialMoveDone(bool _value)
		{
			PlayerPrefs.SetInt("TutorialMoveDone", _value == true ? 1 : 0);
			PlayerPrefs.Save();
		}
		
		public static bool GetTutorialMoveDone()
		{
			return (PlayerPrefs.GetInt("TutorialMoveDone", 0) == 1);
		}
		
		public static void SetTutorialPowerDone(bool _value)
		{
			PlayerPrefs.SetInt("TutorialPowerDone", _value == true ? 1 : 0);
			PlayerPrefs.Save();
		}
		
		public static bool GetTutorialPowerDone()
		{
			return (PlayerPrefs.GetInt("TutorialPowerDone", 0) == 1);
		}

		public static void SetFirstGameDone(bool _value)
		{
			PlayerPrefs.SetInt("FirstGame", _value == true ? 1 : 0);
			PlayerPrefs.Save();
		}
		
		public static bool GetFirstGameDone()
		{
			return (PlayerPrefs.GetInt("FirstGame", 0) == 1);
		}
		
		
		public static void SetTryConnectLeaderboard(bool _value)
		{
			PlayerPrefs.SetInt("TryConnectLeaderboard", _value == true ? 1 : 0);
			PlayerPrefs.Save();
		}
		
		public static bool GetTryConnectLeaderboard()
		{
			return (PlayerPrefs.GetInt("TryConnectLeaderboard", 0) == 1);
		}
		
		public static void SetConnectLeaderboardOneTime(bool _value)
		{
			PlayerPrefs.SetInt("ConnectLeaderboardOneTime", _value == true ? 1 : 0);
			PlayerPrefs.Save();
		}
		
		public static bool GetConnectLeaderboardOneTime()
		{
			// Reading consumes the flag: a stored 1 is cleared before true is returned. Only the
			// first call after AppVersion.Initiate sets the flag sees true; later calls see false.
			if (PlayerPrefs.GetInt("ConnectLeaderboardOneTime", 0) == 1)
			{
				SetConnectLeaderboardOneTime(false);
				return true;
			}
			
			return false;
		}


		public static void SetRateGameDone(bool _value)
		{
			PlayerPrefs.SetInt("RateGame", _value == true ? 1 : 0);
			PlayerPrefs.Save();
		}
		
		public static bool GetRateGameDone()
		{
			return (PlayerPrefs.GetInt("RateGame", 0) == 1);
		}
		
		public static void SetSharingPictureDone(bool _value)
		{
			PlayerPrefs.SetInt("SharingPicture", _value == true ? 1 : 0);
			PlayerPrefs.Save();
		}
		
		public static bool GetSharingPictureDone()
		{
			return (PlayerPrefs.GetInt("SharingPicture", 0) == 1);
		}

		public static void SetCoreScore(int _value)
		{
			PlayerPrefs.SetInt("CoreScore", _value);
			PlayerPrefs.Save();
		}
		
		public static int GetCoreScore()
		{
			return PlayerPrefs.GetInt("CoreScore", 0);
		}


		public static void AddPlayingTime(float _value)
		{
			// Reads, adds and writes back. For example, 120.5 stored plus 30 gives 150.5. The unit
			// is whatever callers pass.
			PlayerPrefs.SetFloat("PlayingTime", (GetPlayingTime() + _value));
			PlayerPrefs.Save();
		}
		
		public static void SetPlayingTime(float _value)
		{
			PlayerPrefs.SetFloat("PlayingTime", _value);
			PlayerPrefs.Save();
		}
		
		public static float GetPlayingTime()
		{
			return PlayerPrefs.GetFloat("PlayingTime", 0);
		}
		
		public static void AddNumberGame()
		{
			// Increments by one; an unset key starts at 0, so the first call stores 1.
			PlayerPrefs.SetInt("NumberGame", (GetNumberGame() + 1));
			PlayerPrefs.Save();
		}
		
		public static void SetNumberGame(int _value)
		{
			PlayerPrefs.SetInt("NumberGame", _value);
			PlayerPrefs.Save();
		}
		
		public static int GetNumberGame()
		{
			return PlayerPrefs.GetInt("NumberGame", 0);
		}


		public static void SetLastFreeGiftTime(float _value)
		{
			PlayerPrefs.SetFloat("LastFreeGiftTime", _value);
			PlayerPrefs.Save();
		}
		
		public static float GetLastFreeGiftTime()
		{
			// -1 comes back while nothing has been stored, as with LastVideoGiftTime below.
			return PlayerPrefs.GetFloat("LastFreeGiftTime", -1);
		}

		public static void SetLastVideoGiftTime(float _value)
		{
			PlayerPrefs.SetFloat("LastVideoGiftTime", _value);
			PlayerPrefs.Save();
		}
		
		public static float GetLastVideoGiftTime()
		{
			return PlayerPrefs.GetFloat("LastVideoGiftTime", -1);
		}


		public static int AddOneVideoGiftNotDisplay()
		{
			// Returns the new count rather than the old one, so after a reset to 0 through
			// SetVideoGiftNotDisplay the next call returns 1.
			int value = PlayerPrefs.GetInt("VideoGiftNotDisplay", 0) + 1;
			PlayerPrefs.SetInt("VideoGiftNotDisplay", value);
			PlayerPrefs.Save();

			return value;
		}

		public static void SetVideoGiftNotDisplay(int _value)
		{
			PlayerPrefs.SetInt("VideoGiftNotDisplay", _value);
			PlayerPrefs.Save();
		}
		
		public static int GetVideoGiftNotDisplay()
		{
			return PlayerPrefs.GetInt("VideoGiftNotDisplay", 0);
		}
	}
}
