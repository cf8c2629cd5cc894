/*
 * Sends named custom events to Unity Analytics for scores, video ads and picture sharing; each
 * method makes one call and keeps no state.
 */
namespace DevTools
{
    //
    // Usings
    //

    using UnityEngine.Analytics;

    using System.Collections.Generic;

    public static class Analytic
    {
        //
        // Methods
        //
        // public

        public static void ScoreEvent(string _universeName, bool _hardMode, int _score)
        {
            // Each universe and mode gets its own event name, e.g. universe Ice in hard mode gives
            // Score_Universe_Ice_Hard, and the score travels as the Score parameter.
            string eventName = "Score_Universe_" + _universeName + (_hardMode ? "_Hard" : string.Empty);

            Dictionary<string, object> eventDictionary = new Dictionary<string, object>();
            eventDictionary.Add ("Score", _score);

            Analytics.CustomEvent (eventName, eventDictionary);
        }

        public static void VideoAdsAvailableEvent()
        {
            Analytics.CustomEvent("Video_Ads_Available");
        }

        public static void VideoAdsLookedEvent()
        {
            Analytics.CustomEvent("Video_Ads_Looked");
        }

        public static void SharePictureOpenEvent()
        {
            Analytics.CustomEvent("Share_Picture_Open");
        }

        public static void SharePictureNormalEvent()
        {
            Analytics.CustomEvent("Share_Picture_Normal");
        }

        public static void SharePictureAutoEvent()
        {
            Analytics.CustomEvent("Share_Picture_Auto");
        }
    }
}
