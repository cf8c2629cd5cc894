using DesignPatterns;
using Menus;
using Stacks;
using UnityEngine;

namespace Cores.DeathNotifications.Notifications
{
    /// <summary>
    /// Death notice that opens the info menu of the current universe.
    /// </summary>
    public class UniverseInfo : NotificationType
    {
        // Titre
        public override string Title
        {
            // The title is the universe title in upper case, so it is not localized through the
            // language files.
            get { return Singleton<Core>.Instance.CurrentUniverse.UniversData.Title.ToUpper(); }
        }

        // Icone
        public override string Icon
        {
            get { return "Icon_Info"; }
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

                // Chargement du menu de l'univers en cours
                stack.AddTask(delegate ()
                {
                    // The stack ends when the info menu has loaded, and that releases the click
                    // callback.
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<Menus.UniverseInfo>().LoadedDeleguate(stack.EndTask).Load();
                }, true);

                // Callback de l'action
                stack.Ended += _callback;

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
            // Offered only in normal rounds whose universe has an info prefab to show.
            if (Singleton<Core>.Instance.OnCircumstanceDefault && Singleton<Core>.Instance.CurrentUniverse.UniversData.InfoPrefab != null)
            {
                return true;
            }

            return false;
        }
    }
}
