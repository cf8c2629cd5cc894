// Stand-in for Google Play Games' PlayGamesPlatform: sign-in succeeds as one local player; achievements and events are kept in memory.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Events;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; internal set; }
	}

	public class PlayGamesPlatform
	{
		private static PlayGamesPlatform instance;
		private static PlayGamesClientConfiguration configuration;

		private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
		private readonly EventsClient events = new EventsClient();
		private readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int>();
		private readonly SavedGameClient savedGame;

		private PlayGamesPlatform()
		{
			savedGame = new SavedGameClient(this);
		}

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null) instance = new PlayGamesPlatform();
				return instance;
			}
		}

		internal PlayGamesClientConfiguration Configuration { get { return configuration; } }

		public ILocalUser localUser { get { return user; } }

		public ISavedGameClient SavedGame { get { return savedGame; } }

		public IEventsClient Events { get { return events; } }

		public static void InitializeInstance(PlayGamesClientConfiguration _configuration)
		{
			configuration = _configuration;
		}

		/// <summary>
		/// Activate here only returns the instance; the plugin also makes itself Social.Active.
		/// </summary>
		public static PlayGamesPlatform Activate()
		{
			return Instance;
		}

		// Stand-in only: forget the signed-in player, achievements and events.
		public static void ResetForTests()
		{
			instance = null;
			configuration = new PlayGamesClientConfiguration();
		}

		/// <summary>
		/// _silent is ignored and sign-in always succeeds a frame later; the plugin can fail and,
		/// unless silent, shows its sign-in UI.
		/// </summary>
		public void Authenticate(Action<bool> _callback, bool _silent)
		{
			Stubs.NextFrame.Run(() =>
			{
				user.authenticated = true;
				if (_callback != null) _callback(true);
			});
		}

		public void SignOut()
		{
			user.authenticated = false;
		}

		public void IncrementAchievement(string _achievementId, int _steps, Action<bool> _callback)
		{
			bool success = user.authenticated && !string.IsNullOrEmpty(_achievementId);
			if (success)
			{
				achievementSteps.TryGetValue(_achievementId, out int steps);
				achievementSteps[_achievementId] = steps + _steps;
			}
			Stubs.NextFrame.Run(() => { if (_callback != null) _callback(success); });
		}

		public void ShowAchievementsUI(Action<UIStatus> _callback)
		{
			Debug.Log("Google Play Games stand-in: ShowAchievementsUI (" + achievementSteps.Count + " achievements with progress)");
			UIStatus status = user.authenticated ? UIStatus.Valid : UIStatus.NotAuthorized;
			Stubs.NextFrame.Run(() => { if (_callback != null) _callback(status); });
		}
	}
}
