/*
 * Defines a notification that opens the picture menu and can pay out a score reward once. Init
 * decides whether the reward applies: it does when sharing is not yet marked done and playing time
 * has reached the configured threshold. The Title getter reads that decision. ButtonNotification
 * runs a Stack after the click delay. The stack unloads the death and score menus and loads the
 * picture menu, which runs AutoPicture. When the reward applies, it then shows the gift menu and
 * waits briefly. It ends by unloading the picture menu and reloading the death and score menus.
 * Available gates the notification on the default circumstance and the current score relative to
 * the saved best.
 */
using Cores.Settings;
using Cores.Saves;
using DesignPatterns;
using DevTools;
using Menus;
using Stacks;
using UnityEngine;

namespace Cores.DeathNotifications.Notifications
{
    public class SharePicture : NotificationType
    {
        // Propriétés
        public bool sharingPictureReward;
        /// <summary>
        /// Stays at its default unless Init grants the reward; the title, the gift menu and the
        /// score increments all read it.
        /// </summary>
        public int scoreToAdd;

        // Titre
        public override string Title
        {
            get
            {
                if (sharingPictureReward)
                {
                    // With the reward, the localized text is followed by a space, the amount and a
                    // fixed suffix symbol.
                    return Resources.Load<SmartLanguages.Data>("Languages/DeathNotificationsSharePicturePoints").GetInLanguage(DesignPatterns.Singleton<Settings.Manager>.Instance.Language) + " " + scoreToAdd + "Ā";
                }

                return Resources.Load<SmartLanguages.Data>("Languages/DeathNotificationsSharePicture").GetInLanguage(Singleton<Settings.Manager>.Instance.Language);
            }
        }

        // Icone
        public override string Icon
        {
            get { return "Icon_Camera"; }
        }

        /// <summary>
        /// Initialisation de la notification
        /// </summary>
        /// <param name="_notification">Notification ciblée</param>
        public override void Init(Notification _notification)
        {
            // The base initialisation runs before the reward check so that the shared notification
            // state exists first.
            base.Init(_notification);

            // Obligatoire ?
            if (!User.GetSharingPictureDone() && User.GetPlayingTime() >= Cores.Datas.Data.SharingPictureTime)
            {
                // Récompense ?
                sharingPictureReward = true;
                scoreToAdd = Cores.Datas.Data.SharingPicturePoints;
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
                // Stack
                Stack stack = new Stack();

                // Déchargement des menus
                stack.AddTask(delegate ()
                {
                    // This count must equal the number of EndTask callbacks passed below (three
                    // unloads); adding or removing a menu here means changing it, or the task
                    // never ends or ends early.
                    stack.EndTaskNeeded(3);
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<Menus.Death>().UnloadedDeleguate(stack.EndTask).Unload();
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<ScoreGame>().UnloadedDeleguate(stack.EndTask).Unload();
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<ScoreCore>().UnloadedDeleguate(stack.EndTask).Unload();
                }, true);

                // Chargement du menu des images
                stack.AddTask(delegate ()
                {
                    // Chargement du menu des images
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<Picture>().LoadDataDeleguate(delegate (Picture _menuPicture)
                    {
                        // Action automatique en lançant la fonction pour envoyer la photo
                        _menuPicture.AutoPicture(stack.EndTask);
                    }).Load();
                }, true);

                // Récompenses
                if (sharingPictureReward)
                {
                    // Chargement du menu de récompense
                    stack.AddTask(delegate ()
                    {
                        // With the reward, the click callback is released as soon as the gift menu
                        // has loaded, not when the stack ends; this is why the callback is
                        // subscribed to Ended only when there is no reward, so it fires exactly
                        // once on each path.
                        MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<Menus.FreeGift>().LoadDataDeleguate(delegate (Menus.FreeGift _menuFreeGift)
                        {
                            // Déclenchement de la callback
                            _callback();

                            // Paramètres du menu des récompenses
                            _menuFreeGift.SetGiftValue(scoreToAdd);
                            _menuFreeGift.SetThankYou();

                            // Mise en place de la fin de l'écran de récompense
                            _menuFreeGift.SetEnd(delegate ()
                            {
                                // Incérmentation du score 
                                Singleton<Core>.Instance.AddScore(scoreToAdd);
                                // The points go both to the core score and to the cloud counter.
                                // Marking sharing as done makes later Init calls skip the reward.
                                // The stack advances only when the gift screen's end action fires.
                                Singleton<Saves.Clouds.Manager>.Instance.IncrementPointOther(scoreToAdd);

                                // Récompense effectuée
                                User.SetSharingPictureDone(true);

                                // Terminaison de la stack
                                stack.EndTask();
                            });
                        }).Load();
                    }, true);

                    // Pause pendant quelques instants après avoir déclanché la récompense
                    stack.AddWait(0.25f);
                }

                // Déchargement du menu des images
                stack.AddTask(delegate ()
                {
                    // The count is four: one unload plus three loads, each passing EndTask.
                    stack.EndTaskNeeded(4);
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<Picture>().UnloadedDeleguate(stack.EndTask).Unload();
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<Menus.Death>().LoadedDeleguate(stack.EndTask).Load();
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<ScoreGame>().LoadedDeleguate(stack.EndTask).Load();
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<ScoreCore>().LoadedDeleguate(stack.EndTask).Load();
                }, true);

                // Pas de récompenses : callback de l'action
                if (!sharingPictureReward)
                {
                    stack.Ended += _callback;
                }

                // Lancement
                stack.Start();
            }, .2F);
        }

        /// <summary>
        /// Activation ou non de la notification
        /// </summary>
        /// <returns>Activé ou non</returns>
        public static bool Available()
        {
            // The threshold is 60% of the best score saved for this universe number and the
            // current hard-mode flag. For example, with a best of 1000, a score of 600 passes and
            // 599 does not. With a best of 0, any non-negative score passes.
            if (Singleton<Core>.Instance.OnCircumstanceDefault && Singleton<Game>.Instance.Score >= .6F * Saves.Universe.GetUniverseBestScore(Singleton<Core>.Instance.CurrentUniverse.UniversData.Number, Singleton<Game>.Instance.HardMode))
            {
                return true;
            }

            return false;
        }
    }
}
