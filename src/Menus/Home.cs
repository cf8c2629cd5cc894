/*
 * Runs the home screen's buttons, each through EventSystemManager.Click with a 0.2f argument. Exit
 * stops the ambient sound, calls core.StartMenu and loads ByeBye. Switch and Settings call
 * core.StartMenu, then use a stack to unload Home and ScoreCore while loading the target menu. The
 * click callback runs only when all three operations report done. In the tutorial circumstance,
 * Switch and Settings are hidden, and the back button always runs Exit.
 */
using UnityEngine;

using MenuBuilders;
using Stacks;
using Stacks.Tasks;

using Cores;


using Controlers;

using DesignPatterns;

using Utils;

namespace Menus
{
    /// <summary>
    /// Menu for the home menu: switch or settings.
    /// </summary>
    public class Home : Menu
    {
        //	VARIABLES
        private Core				core;

        [SerializeField]    private GameObject			buttonSwitchGameObject;
        [SerializeField]    private GameObject			buttonSettingsGameObject;

        [SerializeField]    private GameObject			tutoMobile;
        [SerializeField]    private GameObject			tutoDesktop;

        
        //	INITIALIZATION
        public void Awake()
        {
            base.Awake();

            this.core				= Core.Instance;

            // Only the desktop tutorial object is hidden here. The mobile one keeps its scene
            // state.
            this.tutoDesktop.SetActive(false);
        }

        public void Start()
        {
            // During the tutorial, only the remaining controls can be used from Home.
            if (core.OnCircumstanceTutorial)
            {
                this.buttonSwitchGameObject.SetActive(false);
                this.buttonSettingsGameObject.SetActive(false);
            }

            return;
        }
        

        //	BEHAVIOUR
        public void Update()
        {
            if (
              Controler.Instance.ButtonBack()
              )
            {
                ButtonExit();
            }

            return;
        }
        
        public void ButtonExit()
        {
            EventSystemManager.Click((_callback) => {
                Ambiants.Ambient.GameStop();
                this.core.StartMenu();
                this.manager.Loader<ByeBye>().Load();
            },
            0.2f);

            return;
        }

        public void ButtonSwitch()
        {
            EventSystemManager.Click((_callback) => {
                this.core.StartMenu();

                Stack stack			= new Stack();
                
                stack.AddTask(new Task.Method(() => {
                    // The task needs three EndTask calls before it completes. Each of the three
                    // operations below passes stack.EndTask as its completion delegate, so the
                    // count is set before any of them starts.
                    stack.EndTaskNeeded(3);

                    this.manager.Unloader<Home>().UnloadedDeleguate(stack.EndTask).Unload();
                    this.manager.Unloader<ScoreCore>().UnloadedDeleguate(stack.EndTask).Unload();
                    this.manager.Loader<Switch>().LoadedDeleguate(stack.EndTask).Load();
                }), true);

                // The click callback runs only once the stack has ended, after both unloads and
                // the load have reported.
                stack.Ended += _callback;
                stack.Start();
            },
            0.2f);

            return;
        }

        public void ButtonSettings()
        {
            EventSystemManager.Click((_callback) => {
                this.core.StartMenu();

                Stack stack			= new Stack();

                stack.AddTask(new Task.Method(() => {
                    // Same three-way pattern as ButtonSwitch, with Settings as the menu being
                    // loaded.
                    stack.EndTaskNeeded(3);

                    this.manager.Unloader<Home>().UnloadedDeleguate(stack.EndTask).Unload();
                    this.manager.Unloader<ScoreCore>().UnloadedDeleguate(stack.EndTask).Unload();
                    this.manager.Loader<Settings>().LoadedDeleguate(stack.EndTask).Load();
                }), true);

                stack.Ended += _callback;
                stack.Start();
            },
            0.2f);

            return;
        }
    }
}
