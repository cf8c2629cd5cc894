/*
 * Chooses which notifications appear on the death screen, using a pool of display objects passed
 * to LoadNotifications. LoadNotifications seeds Unity's random generator with the game count and
 * stores the pool. It then tries each type in a fixed priority order. LoadNotification accepts a
 * type only when fewer than three are loaded, the pool is not empty, the type is not already in
 * the inherited objects list, and its static Available check passes. UpdateNotifications lets
 * every loaded notification check itself again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DesignPatterns;
using Cores.Saves;
using Cores.Datas;

namespace Cores.DeathNotifications
{
    [Singleton(true)]
    public class Manager : SingletonManager<Manager, Notification>
    {
        List<Notification> notificationGameObjects;
        int notificationMax = 3;

        /// <summary>
        /// Hands out pool entries from the front and removes each one, so an entry is given out
        /// only once; returns null when the pool is empty.
        /// </summary>
        public Notification GetNotificationGameObject
        {
            get
            {
                if (notificationGameObjects.Count > 0)
                {
                    Notification notificationGameObject = notificationGameObjects[0];
                    notificationGameObjects.RemoveAt(0);
                    return notificationGameObject;
                }
                else
                {
                    return null;
                }
            }
        }

        public void LoadNotifications(List<Notification> _notificationGameObjects)
        {
            // Seeding with the game count makes the share-or-leaderboard draw repeatable for a
            // given game number.
            UnityEngine.Random.InitState(User.GetNumberGame());
            notificationGameObjects = _notificationGameObjects;
            // The call order is the priority: with a cap of three, the first three available types
            // are loaded and the later calls return false.
            LoadNotification(NotificationType.Types.OpenEgg);
            LoadNotification(NotificationType.Types.OpenGift);
            LoadNotification(NotificationType.Types.UniverseInfo);
            LoadNotification(NotificationType.Types.VideoAdsGift);
            LoadNotification(NotificationType.Types.RateGift);
            LoadNotification(NotificationType.Types.FreeGift);
            LoadNotification(NotificationType.Types.Tuto);
            // Only one of SharePicture and ConnectToLeaderboard is tried per load; with a
            // percentage of 30, a draw of 0.3 or less picks SharePicture.
            if (UnityEngine.Random.value <= Datas.Data.PercentSharePictureLeaderboard / 100f)
            {
                LoadNotification(NotificationType.Types.SharePicture);
            }
            else
            {
                LoadNotification(NotificationType.Types.ConnectToLeaderboard);
            }
            LoadNotification(NotificationType.Types.NextEgg);
            LoadNotification(NotificationType.Types.FirstGame);
        }

        public bool NotificationLoaded(NotificationType.Types _type)
        {
            foreach (Notification notification in objects)
            {
                if (notification.NotificationTypeType == _type)
                {
                    return true;
                }
            }
            return false;
        }

        public bool LoadNotification(NotificationType.Types _type)
        {
            // Needs notificationGameObjects to have been set by LoadNotifications first; the
            // duplicate check stops a second instance of the same type.
            if (objects.Count < notificationMax && notificationGameObjects.Count > 0 && !NotificationLoaded(_type) && NotificationType.Available(_type))
            {
                Notification.Load(_type, this);
                return true;
            }
            else
            {
                return false;
            }
        }

        public void UpdateNotifications()
        {
            // Loops over a copy, so an update that changes objects, for example by unloading, does
            // not disturb the iteration.
            List<Notification> tempNotifications = new List<Notification>(objects);
            foreach (Notification notification in tempNotifications)
            {
                notification.UpdateNotification();
            }
        }
    } 
}
