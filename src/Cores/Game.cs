using System.Collections.Generic;
using Cores.Settings;
using Cores.Saves;
using Cores.Socials;
using DesignPatterns;
using DevTools;
using Players;
using Stacks;
using UnityEngine;
using Vibrators;

namespace Cores
{
    /// <summary>
    /// Singleton holding the round state machine: start, run, pause, resume and death, along with
    /// the menu swaps for each one.
    /// </summary>
    [Singleton(true, "Cores/Game")]
    public class Game : Singleton<Game>
    {
        // Universe
        private Core core;

        // Caméra
        private Cameras.Cam cam;

        // Settings
        private Settings.Manager settingsManager;

        // Social Manager
        private Socials.Manager socialManager;

        // Menu Builder
        private MenuBuilders.Manager menuBuilder;
        
        // Cloud
        private Saves.Clouds.Manager cloudManager;

        // Etats du Jeu
        public enum States
        {
            /// <summary>
            /// The On* states are transitions that last while a stack of menu changes runs; the
            /// matching plain state is set when the stack ends.
            /// </summary>
            Awake,
            Idle,
            OnStart,
            OnResume,
            Run,
            OnPause,
            Pause,
            /// <summary>
            /// Entered only when focus is lost while starting, running or resuming; focus coming
            /// back resumes at once.
            /// </summary>
            AutoPause,
            OnDeath,
            Death
        }
        /// <summary>
        /// The default value is Awake, so nothing happens until IdleGame is called.
        /// </summary>
        private States state;
        public States State
        {
            get { return state; }
        }

        // Paramètres Généraux
        [SerializeField]
        private int playerSizeStart = 2;
        public int PlayerSizeStart
        {
            get { return playerSizeStart; }
        }
        [SerializeField, Range(0, 100)]
        private float rotationControlInertie = 10;
        public float RotationControlInertie
        {
            get { return rotationControlInertie; }
        }
        [SerializeField]
        private float pathMagnitudeSave = .5f;
        public float PathMagnitudeSave
        {
            get { return pathMagnitudeSave; }
        }

        // Score
        private int score;
        public int Score
        {
            get { return score; }
        }

        // Temps de jeu
        private float time;

        // Si on est en mode random
        private bool randomMode;

        /// <summary>
        /// Définie si on est en mode random
        /// </summary>
        /// <param name="_value">Valeur du mode random</param>
        public void SetRandomMode(bool _value)
        {
            randomMode = _value;
        }

        // Si on est en mode hardcore
        private bool hardMode;

        /// <summary>
        /// Définie si on est en mode hard
        /// </summary>
        /// <param name="_value">Valeur du mode hard</param>
        public void SetHardMode(bool _value)
        {
            hardMode = _value;
        }

        /// <summary>
        /// Savoir si on est en mode hard
        /// </summary>
        /// <returns>Est en hard</returns>
        public bool HardMode
        {
            get { return hardMode; }
        }

        // Stocke la stack pour reprendre la partie
        private Stack stackResumeGame;
        
        /// <summary>
        /// Initialisation du jeu
        /// </summary>
        public void Awake()
        {
            // Initialisation du singleton
            base.Awake();

            // On récupère le singleton du core
            core = Singleton<Core>.Instance;

            // On récupère le singleton de la caméra
            cam = Singleton<Cameras.Cam>.Instance;

            // On récupère le singleton des settings
            settingsManager = Singleton<Settings.Manager>.Instance;

            // On récupère le singleton de social
            socialManager = Singleton<Socials.Manager>.Instance;

            // On récupère le singleton du menu builder
            menuBuilder = MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance;

            // On récupère le singleton du cloud
            cloudManager = Singleton<Saves.Clouds.Manager>.Instance;
        }

        /// <summary>
        /// Update du jeu
        /// </summary>
        public void Update()
        {
            // Selon l'état
            switch (state)
            {
                // Etat de construction
                case States.Awake:
                    {
                        break;
                    }

                // Etat de repos
                case States.Idle:
                    {
                        // L'univers est existant ?
                        if (core.CurrentUniverse)
                        {
                            // In Idle, hard mode keeps following the universe's cosmetic flag, so
                            // a SetHardMode call made in Idle is overwritten on the next frame.
                            hardMode = core.CurrentUniverse.UniversData.CosmeticActivated;
                        }
                        else
                        {
                            hardMode = false;
                        }

                        break;
                    }

                // Etat de début de jeu
                case States.OnStart:
                    {
                        break;
                    }

                // Etat de résumé du jeu
                case States.OnResume:
                    {
                        break;
                    }

                // Etat de jeu
                case States.Run:
                    {
                        // Ajout du temps
                        time += Time.deltaTime;
                        break;
                    }
                // Etat de début de pause
                case States.OnPause:
                    {
                        break;
                    }

                // Etat de pause
                case States.Pause:
                    {
                        break;
                    }

                // Etat de début de mort
                case States.OnDeath:
                    {
                        break;
                    }

                // Etat de mort
                case States.Death:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Gestion de l'application
        /// </summary>
        /// <param name="_focus">Focus de l'application</param>
        public void OnApplicationFocus(bool _focus)
        {
            // Si le jeu est en cours
            if (OnStateOnStart || OnStateRun || OnStateOnResume)
            {
                // Si l'application n'a plus le focus
                if (!_focus)
                {
                    // On détruit la reprise du jeu car le resume associé ne s'est pas fini
                    if (stackResumeGame != null)
                    {
                        // A resume still in progress is destroyed so its last step cannot switch
                        // the state back to Run after the auto-pause.
                        stackResumeGame.Destroy(stackResumeGame);
                    }

                    // Etat de pause automatique
                    state = States.AutoPause;

                    // UI
                    if (menuBuilder.MenuIsLoaded<Menus.Game>())
                    {
                        // These unloads have no completion callback; the resume on refocus reloads
                        // whatever it needs.
                        menuBuilder.Unloader<Menus.Game>().Unload();
                    }

                    if (menuBuilder.MenuIsLoaded<Menus.PowerUp>())
                    {
                        menuBuilder.Unloader<Menus.PowerUp>().Unload();
                    }

                    if (menuBuilder.MenuIsLoaded<Menus.ScoreGame>())
                    {
                        menuBuilder.Unloader<Menus.ScoreGame>().Unload();
                    }

                    if (menuBuilder.MenuIsLoaded<Menus.PauseCounter>())
                    {
                        menuBuilder.Unloader<Menus.PauseCounter>().Unload();
                    }

                    if (menuBuilder.MenuIsLoaded<Menus.TutorialGame>())
                    {
                        // The tutorial menu is deactivated instead of unloaded, so its progress
                        // survives the pause.
                        menuBuilder.GetLoadedMenu<Menus.TutorialGame>().Deactivate();
                    }
                }
            }

            // Si on est en auto pause et que l'application revient en focus
            else if (OnStateAutoPause && _focus)
            {
                // On reprend le jeu directement
                ResumeGame();
            }
        }

        #region AWAKE

        /// <summary>
        /// Vérifie si le jeu est d'état awake
        /// </summary>
        public bool OnStateAwake
        {
            get { return state == States.Awake; }
        }
        #endregion

        #region IDLE

        /// <summary>
        /// Prépare le jeu à une nouvelle partie, on passe alors en état idle
        /// </summary>
        public void IdleGame()
        {
            // Etat
            state = States.Idle;
        }

        /// <summary>
        /// Vérifie si le jeu est d'état idle
        /// </summary>
        public bool OnStateIdle
        {
            get { return state == States.Idle; }
        }
        #endregion

        #region START GAME

        /// <summary>
        /// Vérifie si le jeu est en train de démarrer
        /// </summary>
        public bool OnStateOnStart
        {
            get { return state == States.OnStart; }
        }

        /// <summary>
        /// Démarrer le jeu
        /// </summary>
        public void StartGame()
        {
            // Etat
            state = States.OnStart;

            // Save
            bool normalEnd = true;

            // Joueur 
            Player player = SingleMonoBehavior<Player>.Instance;

            // Désactivation du clic
            Utils.EventSystemManager.DisableClick();

            /* BEGIN */
            // On fait démarrer le joueur
            player.GameStart();

            // Les ambiants démarrent l'environnement
            Ambiants.Ambient.GameStart();

            // On met la caméra dans le bon mode
            cam.GoToModeFollowPlayer(0);

            // Stack de début
            Stack stack = new Stack();

            // Critère si on start le tuto ou la partie normale
            if (core.OnCircumstanceDefault)
            {
                // On déconstruit les menus
                stack.AddTask(delegate ()
                {
                    // Base count: the Home and ScoreCore unloads. The branches below add one for
                    // each extra menu that reports back.
                    int needToFinish = 2;

                    // On déconstruit le menu d'accueil
                    menuBuilder.Unloader<Menus.Home>().UnloadedDeleguate(stack.EndTask).Unload();

                    // Déconstruction du score du menu principal
                    menuBuilder.Unloader<Menus.ScoreCore>().UnloadedDeleguate(stack.EndTask).Unload();

                    // On va en tuto power ?
                    if (player.HasPower && !User.GetTutorialPowerDone())
                    {
                        // Tuto
                        Menus.TutorialGame.OnlyTutorialPower = true;

                        // Affichage du tuto
                        menuBuilder.Loader<Menus.TutorialGame>().LoadedDeleguate(stack.EndTask).Load();
                        // One more end call for the tutorial menu load.
                        needToFinish++;
                    }

                    // On a juste besoin d'afficher la puissance
                    else if (player.HasPower && !Saves.Universe.UniversePowerUpPlayed(core.CurrentUniverse.UniversData.Number))
                    {
                        // Pause
                        PauseGame(delegate ()
                        {
                            // Clic
                            Utils.EventSystemManager.EnableClick();

                        }, true);
                        // Here the stack's end must not set Run or re-enable clicks; the power
                        // help pause handles that, and it adds no end call to the count.
                        normalEnd = false;
                    }

                    else
                    {
                        // S'il a une puissance
                        if (player.HasPower)
                        {
                            // On affiche la UI du temps de recharge de la puissance
                            menuBuilder.Loader<Menus.PowerUp>().LoadedDeleguate(stack.EndTask).Load();
                            needToFinish++;
                        }

                        // UI : Score
                        menuBuilder.Loader<Menus.ScoreGame>().LoadedDeleguate(stack.EndTask).Load();

                        // UI du menu du jeu
                        menuBuilder.Loader<Menus.Game>().LoadedDeleguate(stack.EndTask).Load();
                        
                        // Two for the score and game menus loaded just above.
                        needToFinish += 2;
                    }

                    // The count is set after the loads start, so this relies on the load callbacks
                    // not firing in the same frame.
                    stack.EndTaskNeeded(needToFinish);

                }, true);
            }
            else
            {
                // On déconstruit les menus
                stack.AddTask(delegate ()
                {
                    // Two: the Home unload and the tutorial menu load.
                    stack.EndTaskNeeded(2);

                    // On déconstruit le menu d'accueil
                    menuBuilder.Unloader<Menus.Home>().UnloadedDeleguate(stack.EndTask).Unload();

                    // UI du menu du tuto
                    menuBuilder.Loader<Menus.TutorialGame>().LoadedDeleguate(stack.EndTask).Load();
                }, true);
            }

            // Le téléphone ne se veille pas en mode jeu
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            /* END */
            stack.Ended += delegate ()
            {
                // False when the start turned into a power help pause, so the state does not jump
                // to Run over the pause.
                if (normalEnd)
                {
                    // Déclenchement du jeu, sauf si le focus a été perdu entre-temps : la reprise
                    // au retour du focus remet le jeu en cours
                    if (OnStateOnStart)
                    {
                        state = States.Run;
                    }

                    // Activation du clic
                    Utils.EventSystemManager.EnableClick();
                }
            };

            // On lance la stack
            stack.Start();
        }
        #endregion

        #region RUN

        /// <summary>
        /// Vérifie si le jeu est en cours
        /// </summary>
        public bool OnStateRun
        {
            get { return state == States.Run; }
        }
        #endregion

        #region PAUSE GAME

        /// <summary>
        /// Vérifie si le jeu est en train de passer en pause
        /// </summary>
        public bool OnStateOnPause
        {
            get { return state == States.OnPause; }
        }

        /// <summary>
        /// Vérifie si le jeu est en pause
        /// </summary>
        public bool OnStatePause
        {
            get { return state == States.Pause; }
        }

        /// <summary>
        /// Vérifie si le jeu est en pause automatique
        /// </summary>
        public bool OnStateAutoPause
        {
            get { return state == States.AutoPause; }
        }

        /// <summary>
        /// Mettre le jeu en pause
        /// </summary>
        public void PauseGame(System.Action _callback = null, bool _powerHelp = false)
        {
            // Etat
            state = States.OnPause;

            // Ambiance
            Ambiants.Ambient.GamePause();

            // Stack
            Stack stack = new Stack();

            // Base count of 3: two unloads plus one of the Picture or PowerHelp loads.
            stack.AddTask(delegate ()
            {
                int needToFinish = 3;
                
                // UI : On charge les menus
                menuBuilder.Unloader<Menus.Game>().UnloadedDeleguate(stack.EndTask).Unload();
                menuBuilder.Unloader<Menus.ScoreGame>().UnloadedDeleguate(stack.EndTask).Unload();

                // Si ce n'est pas la partie power help
                if (!_powerHelp)
                {
                    // UI : Affichage des photos
                    menuBuilder.Loader<Menus.Picture>().LoadedDeleguate(stack.EndTask).Load();
                }
                else
                {
                    // UI : Affichage des instructions de la puissance
                    menuBuilder.Loader<Menus.PowerHelp>().LoadedDeleguate(stack.EndTask).Load();
                }

                // Si le menu de puissance est existant       
                if (menuBuilder.MenuIsLoaded<Menus.PowerUp>())
                {
                    menuBuilder.Unloader<Menus.PowerUp>().UnloadedDeleguate(stack.EndTask).Unload();
                    // The PowerUp unload is counted only when that menu was there, to match the
                    // end calls it will make.
                    needToFinish++;
                }

                // Tuto : On désactive le tuto
                if (menuBuilder.MenuIsLoaded<Menus.TutorialGame>())
                {
                    // Deactivated, not unloaded, so resuming can reactivate it where it was.
                    menuBuilder.GetLoadedMenu<Menus.TutorialGame>().Deactivate();
                }

                stack.EndTaskNeeded(needToFinish);
            }, true);

            // Le téléphone peut se mettre en veille
            Screen.sleepTimeout = SleepTimeout.SystemSetting;

            /* END */
            stack.Ended += delegate ()
            {
                // Caméra : Caméra idle
                if (!_powerHelp)
                {
                    // In the power help case the camera stays on the player so the power can be
                    // shown in context.
                    cam.GoToModePause();
                }

                // Etat
                state = States.Pause;

                // Callback ?
                if (_callback != null)
                {
                    // Runs after the state is set to Pause, so the callback sees the finished
                    // pause.
                    _callback();
                }
            };

            // On lance la stack
            stack.Start();
        }
        #endregion
        #region RESUME GAME

        /// <summary>
        /// Vérifie si le jeu est en train de reprendre
        /// </summary>
        public bool OnStateOnResume
        {
            get { return state == States.OnResume; }
        }

        /// <summary>
        /// Fonction reprise du jeu
        /// </summary>
        public void ResumeGame(System.Action _callback = null)
        {
            // Etat
            state = States.OnResume;

            // Ambiance
            Ambiants.Ambient.GameResume();

            // Stack de reprise de jeu
            stackResumeGame = new Stack();

            // Caméra : FPS player
            cam.GoToModeFollowPlayer(1);

            // UI : Suppression des images de récompenses
            if (menuBuilder.MenuIsLoaded<Menus.Picture>())
            {
                // On unload les photos
                stackResumeGame.AddTask(delegate ()
                {
                    // These unloads do not block the stack; the countdown can begin while they are
                    // still closing.
                    menuBuilder.Unloader<Menus.Picture>().Unload();
                }, false);
            }

            if (menuBuilder.MenuIsLoaded<Menus.PowerHelp>())
            {
                // On unload les informations de la power
                stackResumeGame.AddTask(delegate ()
                {
                    menuBuilder.Unloader<Menus.PowerHelp>().Unload();
                }, false);
            }

            // On affiche le compte à rebours
            stackResumeGame.AddTask(delegate ()
            {
                // On affiche le menu de compte à rebours
                menuBuilder.Loader<Menus.PauseCounter>().LoadedDeleguate(delegate ()
                {
                    // On unload le menu au bout de quelques secondes
                    menuBuilder.Unloader<Menus.PauseCounter>().Unload();

                    // Fin de la première étape
                    stackResumeGame.EndTask();

                }).Load();
            }, true);

            // On passe en état de jeu
            stackResumeGame.AddTask(delegate ()
            {
                // Déclenchement du jeu
                state = States.Run;
            }, false);

            // UI
            stackResumeGame.AddTask(delegate ()
            {
                // Counts only the loads that will call EndTask; when there are none, the task ends
                // itself once so the stack does not stall.
                int needToFinish = 0;

                // Si on est en partie normale
                if (core.OnCircumstanceDefault)
                {
                    // Il y a un menu de tutoriel activé ?
                    if (menuBuilder.MenuIsLoaded<Menus.TutorialGame>())
                    {
                        // On réactive le menu du tuto
                        menuBuilder.GetLoadedMenu<Menus.TutorialGame>().Activate();

                        // On réaffiche le menu de puissance
                        menuBuilder.Loader<Menus.PowerUp>().LoadedDeleguate(stackResumeGame.EndTask).Load();

                        // Tutorial with a loaded menu: only the power bar comes back along with
                        // the tutorial.
                        needToFinish++;
                    }

                    // C'est la partie normale qui reprend
                    else
                    {
                        // On affiche l'interface de jeu
                        menuBuilder.Loader<Menus.Game>().LoadedDeleguate(stackResumeGame.EndTask).Load();
                        needToFinish++;

                        // Si le joueur à une puissance
                        if (SingleMonoBehavior<Player>.Instance.HasPower)
                        {
                            // On affiche le menu de recharge de la puissance
                            menuBuilder.Loader<Menus.PowerUp>().LoadedDeleguate(stackResumeGame.EndTask).Load();
                            needToFinish++;
                        }

                        // On affiche le menu du score
                        menuBuilder.Loader<Menus.ScoreGame>().LoadedDeleguate(stackResumeGame.EndTask).Load();
                        needToFinish++;
                    }
                }
                else
                {
                    if (menuBuilder.MenuIsLoaded<Menus.TutorialGame>())
                    {
                        menuBuilder.GetLoadedMenu<Menus.TutorialGame>().Activate();
                    }

                    // Si le joueur à une puissance
                    if (SingleMonoBehavior<Player>.Instance.HasPower && Menus.TutorialGame.TutorialPowerBar)
                    {
                        // On affiche le menu de recharge de la puissance
                        menuBuilder.Loader<Menus.PowerUp>().LoadedDeleguate(stackResumeGame.EndTask).Load();
                        needToFinish++;
                    }

                    // Game and score UI come back in the tutorial only once it is finished.
                    if (Menus.TutorialGame.TutorialDone)
                    {
                        // On affiche l'interface de jeu
                        menuBuilder.Loader<Menus.Game>().LoadedDeleguate(stackResumeGame.EndTask).Load();
                        needToFinish++;

                        // On affiche le menu du score
                        menuBuilder.Loader<Menus.ScoreGame>().LoadedDeleguate(stackResumeGame.EndTask).Load();
                        needToFinish++;
                    }
                }

                if (needToFinish > 0)
                {
                    stackResumeGame.EndTaskNeeded(needToFinish);
                }
                else
                {
                    stackResumeGame.EndTask();
                }

            }, true);

            // Le téléphone ne se veille plus
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            /* END */
            stackResumeGame.Ended += delegate ()
            {
                // Callback ?
                if (_callback != null)
                {
                    // The callback runs after Run has been set and the game UI has loaded.
                    _callback();
                }
            };

            // On lance la stack
            stackResumeGame.Start();
        }
        #endregion

        #region DEATH GAME

        /// <summary>
        /// Vérifie si le jeu est en train de passer en mort
        /// </summary>
        public bool OnStateOnDeath
        {
            get { return state == States.OnDeath; }
        }

        /// <summary>
        /// Vérifie si le jeu est en mort
        /// </summary>
        public bool OnStateDeath
        {
            get { return state == States.Death; }
        }

        /// <summary>
        /// Mettre le jeu en mort
        /// </summary>
        public void DeathGame()
        {
            // Etat
            state = States.OnDeath;

            // Ambiance
            Ambiants.Ambient.GameDeath();
            
            // Stack
            Stack stack = new Stack();

            // Désactivation du clic
            Utils.EventSystemManager.DisableClick();

            // Vibration
            if (settingsManager.VibratorEnabled)
            {
                // Alternating off/on durations in milliseconds, starting with no delay; -1 means
                // no repeat.
                long[] pattern = new long[] { 0, 40, 10, 80, 20, 40, 40, 20 };
                Vibrator.Vibrate(pattern, -1);
            }

            // Savoir si le joueur a fait une meilleure score
            if (Saves.Universe.GetUniverseBestScore(core.CurrentUniverse.UniversData.Number, hardMode) < score)
            {
                // Nouveau meilleur score
                Saves.Universe.SetUniverseBestScore(core.CurrentUniverse.UniversData.Number, hardMode, score);
            }

            // Incrémentation du nombre de parties jouées
            User.AddNumberGame();

            // Score social
            socialManager.SetScore(core.CurrentUniverse.UniversData.Number, hardMode, score);

            // Event Analytics
            Analytic.ScoreEvent(core.CurrentUniverse.UniversData.name, hardMode, score);

            // Incrémentation du temps total de jeu
            User.AddPlayingTime(time);

            // Ajout au cloud
            if (score > 0)
            {
                // Cloud achievements are updated only for a positive score.
                cloudManager.IncrementUniverseAchievement(core.CurrentUniverse.UniversData, score);
            }

            // Caméra : Mort
            cam.ShakeInstant(1250, .5f, .25f);
            cam.GoToModeDeath(1.5f, 45);
            
            // UI
            stack.AddTask(delegate ()
            {
                // Unloads only the menus that are loaded and counts each of them, so the stack
                // never waits for an end call that will not come.
                int needToFinish = 0;

                // UI : Jeu
                if (menuBuilder.MenuIsLoaded<Menus.Game>())
                {
                    menuBuilder.Unloader<Menus.Game>().UnloadedDeleguate(stack.EndTask).Unload();
                    needToFinish++;
                }

                // UI : Tuto
                if (menuBuilder.MenuIsLoaded<Menus.TutorialGame>())
                {
                    menuBuilder.Unloader<Menus.TutorialGame>().UnloadedDeleguate(stack.EndTask).Unload();
                    needToFinish++;
                }

                // UI : Puissance
                if (menuBuilder.MenuIsLoaded<Menus.PowerUp>())
                {
                    menuBuilder.Unloader<Menus.PowerUp>().UnloadedDeleguate(stack.EndTask).Unload();
                    needToFinish++;
                }

                // S'il y a besoin d'afficher l'UI relative au score
                if (core.OnCircumstanceDefault || (core.OnCircumstanceTutorial && Menus.TutorialGame.TutorialDone))
                {
                    // Construction du score du menu principal
                    menuBuilder.Loader<Menus.ScoreCore>().LoadedDeleguate(stack.EndTask).Load();
                    needToFinish++;
                }

                // On finit la stack
                if (needToFinish > 0)
                {
                    stack.EndTaskNeeded(needToFinish);
                }
                else
                {
                    stack.EndTask();
                }
            }, true);

            // Pause
            stack.AddWait(.5f);

            // On charge le menu de mort
            stack.AddTask(delegate ()
            {
                menuBuilder.Loader<Menus.Death>().LoadedDeleguate(stack.EndTask).Load();

                // On ajoute les points obtenues à la monnaie du Core
                Singleton<Core>.Instance.AddScore(score);
                // The round's score goes into the currency when the death menu starts loading,
                // after the UI has been torn down and a 0.5 s wait.
                Singleton<Saves.Clouds.Manager>.Instance.IncrementPointAddInGame(score);
            }, true);

            // Le téléphone se veille
            Screen.sleepTimeout = SleepTimeout.SystemSetting;

            /* END */
            stack.Ended += delegate ()
            {
                // Clic
                Utils.EventSystemManager.EnableClick();

                // On change l'état
                state = States.Death;

                // On désactive le menu du jeu
                if (menuBuilder.MenuIsLoaded<Menus.Game>())
                {
                    // A last check for a Game menu that may have reloaded during the death
                    // sequence.
                    menuBuilder.Unloader<Menus.Game>().Unload();
                }
            };

            // On lance la stack
            stack.Start();
        }
        #endregion
       
        #region RESET GAME
        /// <summary>
        /// Réinitialse le jeu
        /// </summary>
        public void ResetGame(System.Action _callback = null)
        {
            // Stack
            Stack stack = new Stack();

            // Stop l'ambiance
            Ambiants.Ambient.GameStop();

            // Clôt la synchro des sauvegardes cloud
            cloudManager.SaveData(delegate (bool _success) { });

            // On charge le menu de chargement
            stack.AddTask(delegate ()
            {
                menuBuilder.Loader<Menus.Loading>().LoadedDeleguate(stack.EndTask).Load();
            }, true);

            // Déconstruction des menus
            stack.AddTask(delegate ()
            {
                // Three unloads, so three end calls.
                stack.EndTaskNeeded(3);
                menuBuilder.Unloader<Menus.Death>().UnloadedDeleguate(stack.EndTask).Unload();
                menuBuilder.Unloader<Menus.ScoreGame>().UnloadedDeleguate(stack.EndTask).Unload();
                menuBuilder.Unloader<Menus.ScoreCore>().UnloadedDeleguate(stack.EndTask).Unload();
            }, true);

            // On reset le jeu
            stack.AddTask(delegate ()
            {
                // Player
                SingleMonoBehavior<Player>.Instance.GameReset();

                // Le tuto sera déjà affiché
                if (Menus.TutorialGame.TutorialDone)
                {
                    // Aléatoire
                    if (randomMode)
                    {
                        // L'univers est random
                        core.LoadUniverseRandom(stack.EndTask);
                    }
                    else
                    {
                        // L'univers est normal
                        core.LoadUniverseDefault(stack.EndTask);
                    }
                }

                // On doit définir le tuto de force
                else
                {
                    // The tutorial universe is forced until the tutorial is done, whatever random
                    // mode is set to.
                    core.LoadUniverseTutorial(stack.EndTask);
                }

                // Caméra : Fps
                cam.GoToModeFollowPlayer(0);

                // Score
                score = 0;

                // Time
                time = 0;
            }, true);

            /* END */
            stack.Ended += delegate ()
            {
                // Callback ?
                if (_callback != null)
                {
                    _callback();
                }
            };

            // On lance la stack
            stack.Start();
        }
        #endregion

        /// <summary>
        /// Incrémente le score de quelques points
        /// </summary>
        public void IncrementScore()
        {
            score++;
        }
    }
}
