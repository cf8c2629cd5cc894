/*
 * Google Play Games back end for the cloud manager. It signs in, uploads and downloads one
 * saved-game file holding GameData JSON, shows achievements and the saved-game picker, and reports
 * point events. Save, load and achievement calls first check ServiceAvailable and Authenticated,
 * and results come back through callbacks. A cloud save replaces local progress only when it has
 * more unlocked universes, or the same number and a higher score.
 */
using Cores.Datas;
using DesignPatterns;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using GooglePlayGames.BasicApi.Events;

namespace Cores.Saves.Clouds
{
    public class GooglePlayGame : Manager
    {
        /// <summary>
        /// Cached result of the Play Services check; serviceAvailableChecked makes the Java query
        /// run at most once.
        /// </summary>
        private bool serviceAvailable = false;
        private bool serviceAvailableChecked = false;

        public override void Initialize()
        {
            // Saved games are enabled here because LoadData and SaveData go through
            // PlayGamesPlatform.Instance.SavedGame.
            var config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.Activate();

            // Starts a silent sign-in that loads cloud data on success; the outcome is ignored.
            Login
            (
                _success => { },
                true,
                true
            );
        }

        public override bool ServiceAvailable()
        {
            if (!serviceAvailableChecked)
            {
                // The flag is set before the Java calls, so if one of them throws, the service
                // stays marked unavailable for the rest of the session.
                serviceAvailableChecked = true;

                AndroidJavaClass serviceAvailableClass =  new AndroidJavaClass("com.google.android.gms.common.GoogleApiAvailability");
                AndroidJavaObject serviceAvailableObject = serviceAvailableClass.CallStatic<AndroidJavaObject>("getInstance");

                AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject activityObject = playerClass.GetStatic<AndroidJavaObject>("currentActivity");

                // GoogleApiAvailability returns 0, ConnectionResult.SUCCESS, when Play Services is
                // usable; any other code counts as unavailable.
                int intResult = serviceAvailableObject.Call<int>("isGooglePlayServicesAvailable", activityObject);

                serviceAvailable = intResult == 0;
            }

            return serviceAvailable;
        }

        /// <summary>
        /// When Play Services is unavailable or the user is already signed in, _callback is not
        /// invoked at all.
        /// </summary>
        public override void Login(Action<bool> _callback, bool _autoLoading = true, bool _silent = false)
        {
            if (ServiceAvailable())
            {
                if (!Authenticated())
                {
                    PlayGamesPlatform.Instance.Authenticate
                    (
                        _success => // Callback
                        {
                            // With auto-loading, the callback gets LoadData's result, so true
                            // means newer cloud data was applied, and a successful sign-in with
                            // nothing newer yields false. Without auto-loading, it gets the
                            // sign-in result.
                            if (_success && _autoLoading)
                            {
                                LoadData(_callback);
                            }
                            else
                            {
                                _callback.Invoke(_success);
                            }
                        },
                        _silent
                    );
                }
            }
        }

        public override void Logout(Action<bool> _callback)
        {
            if (ServiceAvailable())
            {
                if (Authenticated())
                {
                    PlayGamesPlatform.Instance.SignOut();
                }
            }

            // Reports true on every path, even when no sign-out took place.
            _callback.Invoke(true);
        }

        public override bool Authenticated()
        {
            return PlayGamesPlatform.Instance.localUser.authenticated;
        }

        public override void IncrementUniverseAchievement(Universes.Data _universeData, int _value)
        {
            if (ServiceAvailable())
            {
                if (Authenticated())
                {
                    // Progress is sent under the universe's own Play Games achievement ID, and the
                    // success flag is ignored.
                    PlayGamesPlatform.Instance.IncrementAchievement
                    (
                        _universeData.AchievementGooglePlayID,
                        _value,
                        _success => // Callback
                        {
                        }
                    );
                }
            }
        }

        /// <summary>
        /// _callback runs once on every path, and when the achievements screen is shown, only after
        /// it closes.
        /// </summary>
        public override void ShowAchievements(Action _callback)
        {
            if (ServiceAvailable())
            {
                if (Authenticated())
                {
                    PlayGamesPlatform.Instance.ShowAchievementsUI
                    (
                        (UIStatus _uiStatus) => // Callback
                        {
                            _callback.Invoke();
                        }
                    );
                }
                else
                {
                    _callback.Invoke();
                }
            }
            else
            {
                _callback.Invoke();
            }
        }

        public override void LoadData(Action<bool> _callback)
        {
            // With no Play Services or no signed-in user, this reports false at once without
            // touching the network.
            if (!ServiceAvailable() || !Authenticated())
            {
                _callback.Invoke(false);

                return;
            }

            // ReadNetworkOnly reads the server copy, and conflicting versions are settled by
            // keeping the one with the longest played time, which SaveData records in the
            // metadata.
            PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution
            (
                Data.SaveFileName,
                DataSource.ReadNetworkOnly,
                ConflictResolutionStrategy.UseLongestPlaytime,
                (SavedGameRequestStatus _savedGameRequestStatusOpen, ISavedGameMetadata _iSavedGameMetadata) => // Callback
                {
                    if (_savedGameRequestStatusOpen != SavedGameRequestStatus.Success)
                    {
                        _callback.Invoke(false);

                        return;
                    }

                    PlayGamesPlatform.Instance.SavedGame.ReadBinaryData
                    (
                        _iSavedGameMetadata,
                        (SavedGameRequestStatus _savedGameRequestStatusRead, byte[] _data) => // Callback
                        {
                            // The read counts as successful when bytes arrive.
                            if (_data != null)
                            {
                                // Encoding.Default must match the encoding SaveData uses in
                                // GetBytes, or the JSON will not survive the round trip.
                                string json = System.Text.Encoding.Default.GetString(_data);

                                GameData gameData = null;

                                // Empty data, or JSON that fails to parse, leaves gameData null,
                                // which ends in a false callback.
                                if (json != string.Empty)
                                {
                                    try
                                    {
                                        gameData = GameData.FromJson(json);
                                    }
                                    catch (Exception _exception)
                                    {
                                        Debug.Log(_exception);
                                    }
                                }

                                // Cloud data wins with more unlocked universes, or on a tie with a
                                // higher score. Cloud 3 unlocked against local 2 applies; 2 and
                                // 500 against 2 and 400 applies; 1 unlocked is ignored against
                                // local 2 whatever its score.
                                if (gameData != null)
                                {
                                    bool newer = false;

                                    ////

                                    if (gameData.universeUnlocked.FindAll(_unlocked => _unlocked).Count > Singleton<Core>.Instance.UniverseList.ListUnlocked.Count)
                                    {
                                        newer = true;
                                    }
                                    else if (gameData.universeUnlocked.FindAll(_unlocked => _unlocked).Count == Singleton<Core>.Instance.UniverseList.ListUnlocked.Count)
                                    {
                                        if (gameData.score > User.GetCoreScore())
                                        {
                                            newer = true;
                                        }
                                    }

                                    ////

                                    if (newer)
                                    {
                                        // Overwrites the local values with the cloud copy, then
                                        // reports true.
                                        gameData.ToLocalSave();

                                        _callback.Invoke(true);

                                        return;
                                    }
                                }
                            }

                            // Every path that does not apply cloud data ends here with false.
                            _callback.Invoke(false);
                        }
                    );
                }
            );
        }

        public override void SaveData(Action<bool> _callback)
        {
            if (!ServiceAvailable() || !Authenticated())
            {
                _callback.Invoke(false);

                return;
            }

            // Opens the same file with the same conflict policy as LoadData, so both agree on
            // which version is current.
            PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution
            (
                Data.SaveFileName,
                DataSource.ReadNetworkOnly,
                ConflictResolutionStrategy.UseLongestPlaytime,
                (SavedGameRequestStatus _savedGameRequestStatusOpen, ISavedGameMetadata _iSavedGameMetadata) => // Callback
                {
                    if (_savedGameRequestStatusOpen != SavedGameRequestStatus.Success)
                    {
                        _callback.Invoke(false);

                        return;
                    }

                    SavedGameMetadataUpdate.Builder builder;

                    int universesUnlocked = Singleton<Core>.Instance.UniverseList.ListUnlocked.Count;

                    builder = new SavedGameMetadataUpdate.Builder();
                    // Played time goes into the metadata, so UseLongestPlaytime can pick the
                    // most-played version when saves conflict.
                    builder = builder.WithUpdatedPlayedTime(TimeSpan.FromSeconds(User.GetPlayingTime()));
                    // The description gives hours to two decimals: 5400 seconds gives 5400/36 =
                    // 150, rounds to 150, and divides by 100 to give 1.5h.
                    builder = builder.WithUpdatedDescription(universesUnlocked + " Universes unlocked in " + ((Mathf.Round(User.GetPlayingTime() / 36.0f) / 100.0f)) + "h");

                    SavedGameMetadataUpdate savedGameMetadataUpdate = builder.Build();

                    // The uploaded body is a fresh snapshot of local progress, encoded with the
                    // same Encoding.Default that LoadData decodes.
                    PlayGamesPlatform.Instance.SavedGame.CommitUpdate
                    (
                        _iSavedGameMetadata,
                        savedGameMetadataUpdate,
                        System.Text.Encoding.Default.GetBytes(GameData.FromLocalSave(Singleton<Core>.Instance.UniverseList).ToJson()), 
                        (SavedGameRequestStatus _savedGameRequestStatus, ISavedGameMetadata _iSavedGameMetadataReturn) => // Callback
                        {
                            if (_savedGameRequestStatus == SavedGameRequestStatus.Success)
                            {
                                _callback.Invoke(true);
                            }
                            else
                            {
                                _callback.Invoke(false);
                            }
                        }
                    );
                }
            );
        }

        public override void ManageSaves()
        {
            if (!ServiceAvailable() || !Authenticated())
            {
                return;
            }

            // Opens the Play Games picker titled "game" with up to 100 saves and with create and
            // delete both allowed; the selection is ignored.
            PlayGamesPlatform.Instance.SavedGame.ShowSelectSavedGameUI
            (
                "game",
                100,
                true, 
                true, 
                (SelectUIStatus _s, ISavedGameMetadata _i) => // Callback
                {
                }
            );
        }

        /// <summary>
        /// Event counts are unsigned, so _value must not be negative: casting -1 to uint gives
        /// 4294967295.
        /// </summary>
        public override void IncrementPointUse(int _value)
        {
            PlayGamesPlatform.Instance.Events.IncrementEvent("EVENT_ID_POINT_USE", (uint)_value);
        }

        public override void IncrementPointAddInGame(int _value)
        {
            PlayGamesPlatform.Instance.Events.IncrementEvent("EVENT_ID_POINT_ADD_IN_GAME", (uint)_value);
        }

        public override void IncrementPointAddFree(int _value)
        {
            PlayGamesPlatform.Instance.Events.IncrementEvent("EVENT_ID_POINT_ADD_FREE", (uint)_value);
        }

        public override void IncrementPointAddVideoAds(int _value)
        {
            PlayGamesPlatform.Instance.Events.IncrementEvent("EVENT_ID_POINT_ADD_VIDEO_ADS", (uint)_value);
        }

        public override void IncrementPointOther(int _value)
        {
            PlayGamesPlatform.Instance.Events.IncrementEvent("EVENT_ID_POINT_OTHER", (uint)_value);
        }
    }
}
