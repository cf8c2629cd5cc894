/*
 * Lets the player pause during play. Each frame the back button is checked, and it runs the same
 * pause as the on-screen button: the click callback is handed to Cores.Game.PauseGame.
 */
using UnityEngine;

using MenuBuilders;
using Stacks;
using Stacks.Tasks;



using Foods;

using Cores;
using Cores.Datas;


using Controlers;


using DesignPatterns;

using Utils;

namespace Menus
{
    /// <summary>
    /// Menu for pause the game and back to the home or quit.
    /// </summary>
    public class Game : Menu
    {
        public void Update()
        {
            if (
                Controler.Instance.ButtonBack()
                )
            {
                this.ButtonPause();
            }

            return;
        }

        public void ButtonPause()
        {
            // The click callback passes to PauseGame, so the click completes when the game's pause
            // handling calls it.
            EventSystemManager.Click((_callback) =>
            {
                Cores.Game.Instance.PauseGame(_callback);

                return;
            }
            );

            return;
        }
    }
}
