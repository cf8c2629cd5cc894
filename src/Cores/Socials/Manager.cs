/*
 * Tracks whether the player is logged in to the game server through Facebook and exchanges
 * leaderboard scores with that server. Awake initializes the Facebook SDK; Start either treats a
 * device that never connected as logged out or polls the server's logged endpoint, retrying until
 * a reply is marked valid. Login goes through the SDK when it is initialized, and
 * FacebookAuthCallback then posts the token to the server before running the caller's callback;
 * otherwise a login page opens in the browser. Each request is a WWW that a coroutine polls with a
 * Data.maxTimeWaitUrl limit, and loggedState and facebookId change from the replies, including
 * being cleared on an unknown-user error.
 */
namespace Cores.Socials
{
    //
    // Usings
    //

    using DesignPatterns;

    using Cores;
    using Cores.Saves;

    using Facebook.Unity;

    using MovementEffects;

    using System;
    using System.Collections.Generic;
    using UnityEngine;

    using Stacks;
    using Stacks.Tasks;

    [Singleton(true)]
    public class Manager : Singleton<Manager>
    {
        //
        // Enumerations
        //

        public enum LoggedStates { Unknown, Logged, UnLogged }

        //
        // Variables
        //
        // private

        private LoggedStates loggedState;
        /// <summary>
        /// Held between Login and FacebookAuthCallback because the SDK callback cannot carry them;
        /// a later Login overwrites any pending pair.
        /// </summary>
        private Action facebookAuthCallbackLogin;
        private Action facebookAuthCallbackNoLogin;

        /// <summary>
        /// Set only from a valid logged reply; cleared by Logout or by an unknown-user error.
        /// </summary>
        private string facebookId = string.Empty;

        //
        // Properties
        //
        // public

        public bool Logged { get { return loggedState == LoggedStates.Logged; } }

        public bool UnLogged { get { return loggedState == LoggedStates.UnLogged; } }
        public bool LoggedUnknown { get { return loggedState == LoggedStates.Unknown; } }

        public string FacebookId { get { return facebookId; } }

        //
        // Methods
        //
        // public

        public new void Awake()
        {
            base.Awake();
            // If the SDK is already initialized, the callback is called directly so ActivateApp
            // still runs.
            if (!FB.IsInitialized) FB.Init(FacebookInitCallback);
            else FacebookInitCallback();
        }

        public void Start()
        {
            Data.InitUuidAndKey();
            // A device that never logged in skips the network check and counts as logged out;
            // otherwise the first check goes out without the retry delay, because _main is true.
            if (!User.GetUuidAlreadyConnected())
            {
                loggedState = LoggedStates.UnLogged;
            }
            else AutoUpdateLogged(true);
        }

        public void InviteFriends()
        {
            if (FB.IsInitialized && FB.IsLoggedIn)
            {
                // With an SDK session, the share dialog gets the localized caption and description
                // plus a picture chosen by the universe number padded to three digits, e.g. 7
                // becomes 007.png.
                FB.ShareLink(new Uri("http://www.game-site.example"), Resources.Load<SmartLanguages.Data>("Languages/ShareInviteFriendsCaption").GetInLanguage(Settings.Manager.Instance.Language), Resources.Load<SmartLanguages.Data>("Languages/ShareInviteFriendsDescription").GetInLanguage(Settings.Manager.Instance.Language), new Uri("http://www.game-site.example/fb-share/pictures-03/" + Universes.Universe.Instance.UniversData.Number.ToString("000") + ".png"));
            }
            else
            {
                // Without a session, the same content goes out as URL-escaped query parameters of
                // a web feed dialog opened in the browser.
                string url = "http://www.facebook.com/dialog/feed?app_id=" + Data.facebookAppId + "&display=popup&link=" + WWW.EscapeURL("http://www.game-site.example") + "&picture=" + WWW.EscapeURL("http://www.game-site.example/fb-share/pictures-03/" + Universes.Universe.Instance.UniversData.Number.ToString("000") + ".png") + "&name=" + WWW.EscapeURL("Snaky Snake") + "&caption=" + WWW.EscapeURL(Resources.Load<SmartLanguages.Data>("Languages/ShareInviteFriendsCaption").GetInLanguage(Settings.Manager.Instance.Language)) + "&description=" + WWW.EscapeURL(Resources.Load<SmartLanguages.Data>("Languages/ShareInviteFriendsDescription").GetInLanguage(Settings.Manager.Instance.Language)) + "&redirect_uri=" + WWW.EscapeURL("http://www.game-site.example/thanksforsharing");
                Application.OpenURL(url);
            }
        }

        public void Login(Action _callbackLogin = null, Action _callbackNoLogin = null)
        {
            if (FB.IsInitialized)
            {
                FB.LogInWithReadPermissions(Data.facebookPermissions, FacebookAuthCallback);
                // Kept for FacebookAuthCallback, which runs one of them when the login result
                // arrives.
                facebookAuthCallbackLogin = _callbackLogin;
                facebookAuthCallbackNoLogin = _callbackNoLogin;
            }
            else
            {
                // Without the SDK, the login callback runs immediately without waiting for any
                // result, and loggedState is not changed here.
                Application.OpenURL(Data.UrlLogin());
                if (_callbackLogin != null) _callbackLogin();
            }
            // Marks the device as connected in both branches, so the next Start polls the server
            // instead of assuming logged out.
            User.SetUuidAlreadyConnected(true);
        }

        public void Logout()
        {
            // The logout request runs in the background while local state is cleared at once, so
            // Logged is false before the server replies.
            Timing.RunCoroutine(LogoutCoroutine(new WWW(Data.UrlLogout())));
            loggedState = LoggedStates.UnLogged;
            facebookId = string.Empty;
            User.SetUuidAlreadyConnected(false);
        }

        private IEnumerator<float> LogoutCoroutine(WWW _www, Action<bool> _callback = null)
        {
            float timeWaitUrl = Time.time + Data.maxTimeWaitUrl;
            while (!_www.isDone && timeWaitUrl > Time.time) yield return Timing.WaitForOneFrame;

            bool valid = false;
            try
            {
                valid = true;
            }
            catch { }

            if (_callback != null) _callback(valid);
        }

        private void AutoUpdateLogged(bool _main = false)
        {
            // Each attempt builds a new Stack: an optional wait, then UpdateLogged. A reply that
            // is not valid calls AutoUpdateLogged again with the wait, so retries repeat every
            // Data.autoUpdateLoggedTime until one succeeds.
            Stack stack = new Stack();

            if (!_main) stack.AddWait(Data.autoUpdateLoggedTime);

            stack.AddTask(new Task.Method(() => UpdateLogged((bool _valid) => 
            {
                if (!_valid) AutoUpdateLogged();
            })));
            stack.Start();
        }

        public WWW UpdateLogged(Action<bool> _callback = null)
        {
            // The WWW is returned so callers can follow its progress; the coroutine handles the
            // reply.
            WWW www = new WWW(Data.UrlLogged());
            Timing.RunCoroutine(UpdateLoggedCoroutine(www, _callback));
            return www;
        }

        private IEnumerator<float> UpdateLoggedCoroutine(WWW _www, Action<bool> _callback = null)
        {
            // After Data.maxTimeWaitUrl seconds the loop stops waiting; a bad or incomplete reply
            // that fails to parse is caught and reported as not valid.
            float timeWaitUrl = Time.time + Data.maxTimeWaitUrl;
            while (!_www.isDone && timeWaitUrl > Time.time)
                yield return Timing.WaitForOneFrame;

            bool valid = false;
            try
            {
                JsonPacket packet = JsonUtility.FromJson<JsonPacket>(_www.text);

                // Only a reply flagged valid changes state; any other reply leaves loggedState as
                // it was, which may still be Unknown.
                if (packet.valid)
                {
                    loggedState = packet.logged ? LoggedStates.Logged : LoggedStates.UnLogged;
                    facebookId = packet.facebookid;

                    valid = true;
                }
            }
            catch { }

            if (_callback != null) _callback(valid);
        }

        private void UnknownUser ()
        {
            loggedState = LoggedStates.UnLogged;
            facebookId = string.Empty;
        }

        public WWW SetScore(int _universeId, bool _hardMode, int _score, Action<bool> _callback = null)
        {
            if (loggedState == LoggedStates.Logged)
            {
                // Hard mode is encoded by adding 1000 to the universe id, e.g. universe 3 in hard
                // mode is sent as 1003.
                WWW www = new WWW(Data.UrlSetScore(_universeId + (_hardMode ? 1000 : 0), _score));
                Timing.RunCoroutine(SetScoreCoroutine(www, _callback));
                return www;
            }
            // When not logged in, no request is made and the callback is never called.
            return null;
        }

        private IEnumerator<float> SetScoreCoroutine(WWW _www, Action<bool> _callback = null)
        {
            float timeWaitUrl = Time.time + Data.maxTimeWaitUrl;
            while (!_www.isDone && timeWaitUrl > Time.time)
                yield return Timing.WaitForOneFrame;

            bool valid = false;
            try
            {
                // A request that timed out is reported as not valid without being parsed.
                if (_www.isDone)
                {
                    JsonPacket packet = JsonUtility.FromJson<JsonPacket>(_www.text);

                    if (!packet.valid)
                    {
                        // An unknown-user reply means the server no longer knows this account, so
                        // local login state is cleared.
                        if (packet.error == "unknown user")
                        {
                            UnknownUser();
                        }
                    }
                    else
                    {
                        valid = true;
                    }
                }
            }
            catch { }

            if (_callback != null) _callback(valid);
        }

        public WWW GetScore(int _universeId, bool _hardMode, Action<bool, List<Score>, List<Score>> _callback)
        {
            if (loggedState == LoggedStates.Logged)
            {
                WWW www = new WWW(Data.UrlGetScore(_universeId + (_hardMode ? 1000 : 0)));
                Timing.RunCoroutine(GetScoreCoroutine(www, _callback));
                return www;
            }
            return null;
        }

        private IEnumerator<float> GetScoreCoroutine(WWW _www, Action<bool, List<Score>, List<Score>> _callback)
        {
            float timeWaitUrl = Time.time + Data.maxTimeWaitUrl;
            while (!_www.isDone && timeWaitUrl > Time.time) 
                yield return Timing.WaitForOneFrame;

            bool valid = false;

            List<Score> topScores = new List<Score>();
            List<Score> friendScores = new List<Score>();

            try
            {
                if (_www.isDone)
                {
                    JsonPacket packet = JsonUtility.FromJson<JsonPacket>(_www.text);

                    if (!packet.valid)
                    {
                        if (packet.error == "unknown user")
                        {
                            UnknownUser();
                        }
                        valid = false;
                    }
                    else
                    {
                        // Friend scores are sorted highest first; top scores keep the server's
                        // order.
                        packet.leaderboardFriend.Sort(delegate (Score _x, Score _y)
                        {
                            if (_x.score == _y.score) return 0;
                            else if (_x.score > _y.score) return -1;
                            else return 1;
                        });

                        valid = true;
                        topScores.AddRange(packet.leaderboardTop);
                        friendScores.AddRange(packet.leaderboardFriend);
                    }
                }
            }
            catch { }

            // When valid is false, both lists are empty, never null.
            if (_callback != null) _callback(valid, topScores, friendScores);
        }

        private void FacebookInitCallback()
        {
            // ActivateApp runs only after a successful init; a failure is only logged.
            if (FB.IsInitialized) FB.ActivateApp();
            else Debug.Log("Failed to Initialize the Facebook SDK");
        }

        private void FacebookAuthCallback(ILoginResult result)
        {
            // Checks FB.IsLoggedIn rather than the result object, so a cancelled or failed login
            // goes to the no-login callback.
            if (FB.IsLoggedIn)
            {
                AccessToken aToken = AccessToken.CurrentAccessToken;

                // The token is posted to the server first; the login callback runs once that
                // request finishes or times out, whatever the outcome, and is then cleared.
                Timing.RunCoroutine(LoginDirectCoroutine(new WWW(Data.UrlLoginDirect(aToken.UserId), Data.FormLoginDirect(aToken.TokenString)), delegate (bool _valid) {
                    if (facebookAuthCallbackLogin != null) facebookAuthCallbackLogin();
                    facebookAuthCallbackLogin = null;
                }));
            }
            else if (facebookAuthCallbackNoLogin != null) facebookAuthCallbackNoLogin();
            // Cleared on every auth result, including success, so it cannot fire for a later
            // login.
            facebookAuthCallbackNoLogin = null;
        }

        private IEnumerator<float> LoginDirectCoroutine(WWW _www, Action<bool> _callback = null)
        {
            float timeWaitUrl = Time.time + Data.maxTimeWaitUrl;
            while (!_www.isDone && timeWaitUrl > Time.time)
                yield return Timing.WaitForOneFrame;

            bool valid = false;
            try
            {
                // Valid here means only that the request completed in time; the reply body is not
                // inspected.
                if (_www.isDone)
                {
                    valid = true;
                }
            }
            catch { }

            if (_callback != null) _callback(valid);
        }
    }
}
