/*
 * Leaderboard entries hold a Facebook id and a score, load that user's public profile (name and
 * picture URL), and then load the picture as a sprite. When the Facebook SDK is initialized, Load
 * goes through FB.API and profilLoaded; otherwise LoadCoroutine requests the Graph endpoint
 * directly with the stored access token. Both paths parse the JSON into FacebookPublicProfil and,
 * if a picture URL came back, hand off to LoadPicture, which runs the callback once the sprite is
 * built. Dispose sets a flag that every stage checks, so results that arrive afterwards are
 * dropped and the callback is not run.
 */
namespace Cores.Socials
{
    //
    // Usings
    //

    using Cores;

    using Facebook.Unity;

    using System;
    using System.Collections.Generic;

    using MovementEffects;

    using Stacks;

    using UnityEngine;

    [Serializable]
    public class Score
    {
        //
        // Variables
        //
        // public

        public string facebookid = string.Empty;
        public int score;

        public bool top;

        public FacebookPublicProfil facebookpublicprofil;

        //
        // Variables
        //
        // private

        private bool isDisposed;

        /// <summary>
        /// Needed only on the FB.API path: profilLoaded has the SDK's fixed signature and cannot
        /// take the caller's callback, while the coroutine path passes it as a parameter.
        /// </summary>
        private Action loadCallback;

        //
        // Properties
        //
        // public

        public bool IsDisposed { get { return isDisposed; } }

        // public

        public void Load(Action _callback = null)
        {
            if (FB.IsInitialized)
            {
                // Stored before the request so profilLoaded can find it when the reply arrives.
                loadCallback = _callback;
                FB.API(facebookid + "?fields=name,picture", HttpMethod.GET, profilLoaded);
            }
            else Stacks.Coroutine.Start(LoadCoroutine(_callback));
        }

        private void profilLoaded(IGraphResult result)
        {
            try
            {
                if (!isDisposed && result != null)
                {
                    facebookpublicprofil = JsonUtility.FromJson<FacebookPublicProfil>(result.RawResult);

                    // An empty URL means there is nothing to download, so the callback runs at
                    // once; otherwise it runs after LoadPicture finishes.
                    if (facebookpublicprofil.picture.data.url != string.Empty)
                        facebookpublicprofil.LoadPicture(this, loadCallback);
                    else if (loadCallback != null) loadCallback();
                }
            }
            catch (Exception e)
            {
                // A parse or access failure is logged and the callback still runs, so the caller
                // is not left waiting.
                Debug.Log(e);
                if (loadCallback != null) loadCallback();
            }
        }

        private IEnumerator<float> LoadCoroutine(Action _callback = null)
        {
            WWW www = new WWW("https://graph.facebook.com/" + facebookid + "?fields=name,picture&access_token=" + Data.facebookAccessToken);

            // The wait is limited to Data.maxTimeWaitUrl seconds of game time; on timeout or
            // disposal the loop ends and the code below works with whatever the request holds.
            float timeWaitUrl = Time.time + Data.maxTimeWaitUrl;
            while (!www.isDone && !isDisposed && timeWaitUrl > Time.time)
                yield return Timing.WaitForOneFrame;

            try
            {
                if (!isDisposed)
                {
                    facebookpublicprofil = JsonUtility.FromJson<FacebookPublicProfil>(www.text);

                    if (facebookpublicprofil.picture.data.url != string.Empty)
                        facebookpublicprofil.LoadPicture(this, _callback);
                    else if (_callback != null) _callback();
                }
            }
            catch (Exception e)
            {
                Debug.Log(e);
                if (_callback != null) _callback();
            }
        }

        /// <summary>
        /// Sets only the flag; pending requests keep running, but their results are ignored.
        /// </summary>
        public void Dispose()
        {
            isDisposed = true;
        }
    }

    [Serializable]
    public class FacebookPublicProfil
    {
        public string id = string.Empty;
        public string name = string.Empty;
        public string error = string.Empty;

        public FacebookPublicPicture picture;
        public Sprite pictureSprite;

        public void LoadPicture(Score _score, Action _callback = null)
        {
            Stacks.Coroutine.Start(LoadPictureCoroutine(_score, _callback));
        }

        private IEnumerator<float> LoadPictureCoroutine(Score _score, Action _callback = null)
        {
            // This wait has no time limit: it ends only when the download finishes or the Score is
            // disposed.
            WWW www = new WWW(picture.data.url);
            while (!www.isDone && !_score.IsDisposed) yield return Timing.WaitForOneFrame;

            if (!_score.IsDisposed)
            {
                Texture2D texture = www.texture;
                // The centred pivot and 100 pixels per unit match Unity's defaults; a null texture
                // leaves pictureSprite unchanged, but the callback still runs.
                if (texture != null) pictureSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100.0f);

                if (_callback != null) _callback();
            }
        }
    }

    [Serializable]
    public class FacebookPublicPicture
    {
        public FacebookPublicPictureData data;
    }

    [Serializable]
    public class FacebookPublicPictureData
    {
        public bool is_silhouette;
        public string url = string.Empty;
    }
}
