using Cores.Settings;
using Cores.Saves;
using Cores.Datas;
using DesignPatterns;
using DevTools;
using Stacks;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

namespace Cores.DeathNotifications.Notifications
{
    /// <summary>
    /// Death notice offering a rewarded video ad for points. It hides itself once the ad is no
    /// longer ready or the cooldown is running.
    /// </summary>
    public class VideoAdsGift : NotificationType
    {
        // Callback de la vidéo stockée pour une action après la lecture de la vidéo
        private System.Action videoResultCallback;

        // Titre
        public override string Title
        {
            // The amount in the title is fixed text and may not match the VideoGiftPoints that is
            // actually granted.
            get { return Resources.Load<SmartLanguages.Data>("Languages/DeathNotificationsVideoAdsGift").GetInLanguage(Singleton<Settings.Manager>.Instance.Language) + " 100Ā"; }
        }

        // Icone
        public override string Icon
        {
            get { return "Icon_VideoAd"; }
        }

        /// <summary>
        /// Initialisation de la notification
        /// </summary>
        /// <param name="_notification">Notification ciblée</param>
        public override void Init(Notification _notification)
        {
            // AddOneVideoGiftNotDisplay counts this creation, and the highlight switches on from
            // the third one onward until a click resets the count to 0.
            base.Init(_notification);

            // Si cela fait 3 fois que la notification existe mais n'est pas affichée
            if (User.AddOneVideoGiftNotDisplay() >= 3)
            {
                // On la surligne
                notification.Animator.SetBool("Highlighted", true);

                // Et on dit à son bouton de ne plus rester surligné lors du son hover
                notification.Button.animationTriggers.highlightedTrigger = string.Empty;
            }
        }

        /// <summary>
        /// Mise à jour de la notification
        /// </summary>
        public override void UpdateNotification()
        {
            // Rechecked on each update so the notice leaves as soon as the ad stops being ready or
            // the cooldown starts.
            base.UpdateNotification();

            // Plus dispo ?
            if (!Available())
            {
                // On unload la notification
                notification.Unload(1);
            }
        }

        /// <summary>
        /// Action de la notification
        /// </summary>
        public override void ButtonNotification()
        {
            // Déclenchement
            Utils.EventSystemManager.Click(delegate (System.Action _callback)
            {
                // Réinitialisation du nombre de fois que la notification n'est pas affichée
                User.SetVideoGiftNotDisplay(0);

                // Event analytics
                Analytic.VideoAdsLookedEvent();

                // Callback pour après la vidéo
                videoResultCallback = _callback;

                // Tentative d'affichage de la vidéo
                Advertisement.Show(Data.VideoAdsPlacementId, new ShowOptions { resultCallback = VideoResultCallback });
            }, .2F);
        }

        /// <summary>
        /// Résultat de la video
        /// </summary>
        /// <param name="_showResult">Résultat de la vidéo</param>
        public void VideoResultCallback(ShowResult _showResult)
        {
            // Stack
            Stack stack = new Stack();

            // Choix du résultat de la vidéo
            stack.AddTask(delegate ()
            {
                // Only a finished video grants points and restarts the cooldown; failed and
                // skipped results grant nothing.
                switch (_showResult)
                {
                    // Vidéo vu en entier
                    case ShowResult.Finished:
                        {
                            // On ajoute les points
                            Singleton<Core>.Instance.AddScore(Datas.Data.VideoGiftPoints);
                            Singleton<Saves.Clouds.Manager>.Instance.IncrementPointAddVideoAds(Datas.Data.VideoGiftPoints);
                            // The cooldown is measured in total playing time, which goes up only
                            // when a round ends.
                            User.SetLastVideoGiftTime(User.GetPlayingTime());

                            break;
                        }

                    // Vidéo non démarrée
                    case ShowResult.Failed:
                        {
                            break;
                        }

                    // Vidéo non finie
                    case ShowResult.Skipped:
                        {
                            break;
                        }
                }

                // On met à jour les notifications une première fois
                Manager.Instance.UpdateNotifications();

            }, false);

            // Stallement de 1s après la vidéo
            stack.AddWait(1);

            // Fin de la stack
            stack.Ended += delegate ()
            {
                // On charge la notification d'ouverture d'oeuf
                Manager.Instance.LoadNotification(NotificationType.Types.OpenEgg);

                // On déclenche la callback
                if (videoResultCallback != null)
                {
                    // The click callback is held in a field because the ad result comes back
                    // asynchronously; it runs only after the 1 s wait and the egg notification.
                    videoResultCallback();
                }
            };

            // Lancement
            stack.Start();
        }

        /// <summary>
        /// Activation ou non de la notification
        /// </summary>
        /// <returns>Activé ou non</returns>
        public static bool Available()
        {
            // Premier cas : à n'importe quel moment
            if (Singleton<Core>.Instance.OnCircumstanceDefault)
            {
                // Deuxième cas : La vidéo est prête
                if (Advertisement.IsReady(Datas.Data.VideoAdsPlacementId))
                {
                    // Troisième cas : La vidéo n'a pas été visionnée depuis X temps
                    if (User.GetPlayingTime() >= User.GetLastVideoGiftTime() + Cores.Datas.Data.VideoGiftTimeBetween)
                    {
                        // Evenement analytics
                        Analytic.VideoAdsAvailableEvent();

                        // This sends an analytics event each time it returns true, and
                        // UpdateNotification calls it often, so the event count follows checks
                        // rather than views.
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
