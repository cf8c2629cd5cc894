using Cores.Settings;
using DesignPatterns;
using Menus;
using UnityEngine;

namespace Cores.DeathNotifications.Notifications
{
    /// <summary>
    /// Death notice that only reports whether the tutorial was completed; it has no action.
    /// </summary>
    public class Tuto : NotificationType
    {
        // Titre
        public override string Title
        {
            get
            {
                // Le tuto est fini
                return TutorialGame.TutorialDone ?
                    // Message de tuto bien fini
                    Resources.Load<SmartLanguages.Data>("Languages/DeathNotificationsTutoDone").GetInLanguage(Singleton<Settings.Manager>.Instance.Language) :

                    // Message pour dire que le tuto est à finir
                    Resources.Load<SmartLanguages.Data>("Languages/DeathNotificationsTutoFail").GetInLanguage(Singleton<Settings.Manager>.Instance.Language);
            }
        }

        // Cliquable
        public override bool Button
        {
            // Not clickable, so it has no ButtonNotification override.
            get { return false; }
        }

        /// <summary>
        /// Activation ou non de la notification
        /// </summary>
        /// <returns>Activé ou non</returns>
        public static bool Available()
        {
            // Offered only when the round was played in tutorial circumstances.
            if (Singleton<Core>.Instance.OnCircumstanceTutorial)
            {
                return true;
            }

            return false;
        }
    }
}
