/*
 * Base class for the kinds of death-screen notification, plus a static registry that maps each
 * Types value to its concrete class. Available(type) is the static gate the manager checks before
 * loading anything, and Load(type) creates a fresh instance. Each instance is bound to its display
 * Notification through Init, and UpdateNotification and ButtonNotification then work through that
 * stored reference, so Init must run first. The defaults are a placeholder title, an empty icon, a
 * visible button, and empty update and button handlers; subclasses override only what they need. A
 * new type needs a case in both switches, or Load returns null and Available returns false for it.
 */
using UnityEngine;

namespace Cores.DeathNotifications
{
    public abstract class NotificationType
    {
        /// <summary>
        /// The order of these values does not set priority; the manager's call sequence decides
        /// which types are shown.
        /// </summary>
        public enum Types
        {
            OpenEgg, FreeGift, VideoAdsGift, NextEgg, ConnectToLeaderboard, SharePicture, Tuto, FirstGame, RateGift, UniverseInfo, OpenGift
        }

        /// <summary>
        /// Set by Init and null before that, so overrides that use it depend on Init having run.
        /// </summary>
        protected Notification notification;

        public virtual string Title
        {
            get
            {
                // Placeholder shown when a subclass does not supply a localized title.
                return "TitleNotSet";
            }
        }

        public virtual string Icon
        {
            get
            {
                return string.Empty;
            }
        }

        public virtual bool Button
        {
            get
            {
                // True by default; NextEgg returns false and has no ButtonNotification override.
                return true;
            }
        }

        public virtual void Init(Notification _notification)
        {
            notification = _notification;
        }

        public virtual void UpdateNotification()
        {

        }

        /// <summary>
        /// Returns a new instance on each call; an unmatched value gives null.
        /// </summary>
        public static NotificationType Load(Types _type)
        {
            switch (_type)
            {
                case Types.OpenEgg:
                    return new Notifications.OpenEgg();
                case Types.FreeGift:
                    return new Notifications.FreeGift();
                case Types.VideoAdsGift:
                    return new Notifications.VideoAdsGift();
                case Types.NextEgg:
                    return new Notifications.NextEgg();
                case Types.ConnectToLeaderboard:
                    return new Notifications.ConnectToLeaderboard();
                case Types.SharePicture:
                    return new Notifications.SharePicture();
                case Types.Tuto:
                    return new Notifications.Tuto();
                case Types.FirstGame:
                    return new Notifications.FirstGame();
                case Types.RateGift:
                    return new Notifications.RateGift();
                case Types.UniverseInfo:
                    return new Notifications.UniverseInfo();
                case Types.OpenGift:
                    return new Notifications.OpenGift();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Each case calls the subclass's static Available, so a type can be checked without
        /// creating an instance; an unmatched value gives false, so LoadNotification never loads
        /// it.
        /// </summary>
        public static bool Available(Types _type)
        {
            switch (_type)
            {
                case Types.OpenEgg:
                    return Notifications.OpenEgg.Available();
                case Types.FreeGift:
                    return Notifications.FreeGift.Available();
                case Types.VideoAdsGift:
                    return Notifications.VideoAdsGift.Available();
                case Types.NextEgg:
                    return Notifications.NextEgg.Available();
                case Types.ConnectToLeaderboard:
                    return Notifications.ConnectToLeaderboard.Available();
                case Types.SharePicture:
                    return Notifications.SharePicture.Available();
                case Types.Tuto:
                    return Notifications.Tuto.Available();
                case Types.FirstGame:
                    return Notifications.FirstGame.Available();
                case Types.RateGift:
                    return Notifications.RateGift.Available();
                case Types.UniverseInfo:
                    return Notifications.UniverseInfo.Available();
                case Types.OpenGift:
                    return Notifications.OpenGift.Available();
                default:
                    return false;
            }
        }

        public virtual void ButtonNotification()
        {

        }
    } 
}
