/*
 * Base singleton for cloud saves, sign-in, achievements and point events, whose default methods do
 * nothing or report failure. CreateInstance adds a GooglePlayGame component and stores it as the
 * instance, so callers reach the Play Games implementation through this type.
 */
using DesignPatterns;
using System;

namespace Cores.Saves.Clouds
{
    [Singleton(true)]
    public class Manager : Singleton<Manager>
    {
        public new static void CreateInstance()
        {
            instance = Singleton<Manager>.singletonGameObject.AddComponent<GooglePlayGame>();
        }

        public virtual void Initialize()
        {
        }

        public virtual bool ServiceAvailable()
        {
            return false;
        }

        /// <summary>
        /// These defaults report false through the callback, so callers still hear back when no
        /// back end overrides them.
        /// </summary>
        public virtual void Login(Action<bool> _callback, bool _autoLoading = true, bool _silent = false)
        {
            _callback.Invoke(false);
        }

        public virtual void Logout(Action<bool> _callback)
        {
            _callback.Invoke(false);
        }

        public virtual bool Authenticated()
        {
            return false;
        }

        /// <summary>
        /// The achievement and point-event defaults drop their values.
        /// </summary>
        public virtual void IncrementUniverseAchievement(Universes.Data _universeData, int _value)
        {
        }

        /// <summary>
        /// Unlike the other callback methods, this default never calls _callback.
        /// </summary>
        public virtual void ShowAchievements(Action _callback)
        {
        }


        public virtual void IncrementPointUse(int _value)
        {
        }

        public virtual void IncrementPointAddInGame(int _value)
        {
        }

        public virtual void IncrementPointAddFree(int _value)
        {
        }

        public virtual void IncrementPointAddVideoAds(int _value)
        {
        }

        public virtual void IncrementPointOther(int _value)
        {
        }


        public virtual void LoadData(Action<bool> _callback)
        {
            _callback.Invoke(false);
        }

        public virtual void SaveData(Action<bool> _callback)
        {
            _callback.Invoke(false);
        }

        public virtual void ManageSaves()
        {
        }
    }
}
