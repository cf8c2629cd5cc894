/*
 * Snapshot of the player's progress used for cloud saves. FromLocalSave copies user values and
 * per-universe progress from the local stores into plain fields, ToJson and FromJson pass it
 * through JsonUtility, and ToLocalSave writes it back and reinitializes the universe list.
 * Per-universe values sit in parallel lists, where index i of every list belongs to
 * universeNumber[i].
 */
using System.Collections.Generic;
using UnityEngine;

namespace Cores.Saves.Clouds
{
    /// <summary>
    /// JsonUtility writes only the public fields of a Serializable class, so every value meant to
    /// reach the cloud must stay a public field here.
    /// </summary>
    [System.Serializable]
    public class GameData
    {
        public float playingTime = 0.0f;
        public int score = 0;

        public bool firstGameDone = false;
        public bool rateGameDone = false;
        public bool sharingPictureDone = false;
        public float lastFreeGiftTime = 0.0f;

        /// <summary>
        /// These lists are null until FromLocalSave fills them. universeNumber holds universe
        /// numbers rather than positions, and ToLocalSave uses it as the key for each write.
        /// </summary>
        public List<int> universeNumber = null;
        public List<bool> universeUnlocked = null;
        public List<bool> universeCosmeticUnlocked = null;
        public List<bool> universeCosmeticActivated = null;
        public List<int> universeBest = null;
        public List<int> universeBestHard = null;

        /// <summary>
        /// Malformed JSON throws here; GooglePlayGame.LoadData catches and logs it.
        /// </summary>
        public static GameData FromJson(string _json)
        {
            return JsonUtility.FromJson<GameData>(_json);
        }

        public string ToJson()
        {
            return JsonUtility.ToJson(this);
        }

        public static GameData FromLocalSave(Universes.UniverseList _universeList)
        {
            GameData gameData = new GameData();

            //// User

            gameData.playingTime = User.GetPlayingTime();

            gameData.score = User.GetCoreScore();

            gameData.firstGameDone = User.GetFirstGameDone();
            gameData.rateGameDone = User.GetRateGameDone();
            gameData.sharingPictureDone = User.GetSharingPictureDone();
            gameData.lastFreeGiftTime = User.GetLastFreeGiftTime();

            //// Universes

            gameData.universeNumber = new List<int>();

            gameData.universeUnlocked = new List<bool>();
            gameData.universeCosmeticUnlocked = new List<bool>();
            gameData.universeCosmeticActivated = new List<bool>();

            gameData.universeBest = new List<int>();
            gameData.universeBestHard = new List<int>();

            // One entry per universe in list order. The best score is read twice, with false for
            // universeBest and true for universeBestHard.
            foreach (Universes.Data data in _universeList.List)
            {
                gameData.universeNumber.Add(data.Number);

                gameData.universeUnlocked.Add(Universe.GetUniverseUnlocked(data.Number));
                gameData.universeCosmeticUnlocked.Add(Universe.GetUniverseCosmeticUnlocked(data.Number));
                gameData.universeCosmeticActivated.Add(Universe.GetUniverseCosmeticActivated(data.Number));

                gameData.universeBest.Add(Universe.GetUniverseBestScore(data.Number, false));
                gameData.universeBestHard.Add(Universe.GetUniverseBestScore(data.Number, true));
            }

            return gameData;
        }

        public void ToLocalSave()
        {
            //// User

            User.SetPlayingTime(playingTime);

            User.SetCoreScore(score);
            // The score also goes into the live Core, so the running game sees it at once.
            DesignPatterns.Singleton<Core>.Instance.SetScore(score);

            User.SetFirstGameDone(firstGameDone);
            User.SetRateGameDone(rateGameDone);
            User.SetSharingPictureDone(sharingPictureDone);
            User.SetLastFreeGiftTime(lastFreeGiftTime);

            //// Universes

            for (int iList = 0; iList < universeNumber.Count; iList++)
            {
                Universe.SetUniverseUnlocked(universeNumber[iList], universeUnlocked[iList]);
                Universe.SetUniverseCosmeticUnlocked(universeNumber[iList], universeCosmeticUnlocked[iList]);
                Universe.SetUniverseCosmeticActivated(universeNumber[iList], universeCosmeticActivated[iList]);

                Universe.SetUniverseBestScore(universeNumber[iList], false, universeBest[iList]);
                Universe.SetUniverseBestScore(universeNumber[iList], true, universeBestHard[iList]);
            }

            // This runs after all store writes, so the universe list's Initialize sees the
            // restored values.
            DesignPatterns.Singleton<Core>.Instance.UniverseList.Initialize(Universes.Data.Force.Default, Universes.Data.Force.Default);
        }
    }
}
