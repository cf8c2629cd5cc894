/*
 * Drives the settings menu. Start reads each stored preference into its toggle or dropdown, then
 * attaches listeners so later user edits are written back to the settings manager and, for the
 * graphics options, applied at once. The same screen has a hidden developer panel, reached by
 * tapping one button quickly many times, whose buttons edit saves, scores and unlock state. Each
 * button handler runs inside EventSystemManager.Click and builds a Stack of tasks or waits. The
 * Stack's Ended event then invokes the callback Click supplied. Navigation handlers unload this
 * menu and load another in one task, passing stack.EndTask to every loader and unloader.
 */
using UnityEngine;
using Stacks;
using Stacks.Tasks;
using Utils;
using UnityEngine.UI;
using DevTools;
using SmartLanguages;
using Controlers;
using Universes;
using Ambiants;
using MenuBuilders;
using DesignPatterns;
using Cores;
using Cores.Settings;
using Cores.Socials;
using Cores.Purchases;
using Cores.Saves;
using Cores.Saves.Clouds;

namespace Menus
{
    public class Settings : Menu
    {
        /// <summary>
        /// The two panels are swapped by ActivateMode, and exactly one of them is active at a time.
        /// </summary>
        [SerializeField] GameObject scrollViewSettings;
        [SerializeField] GameObject scrollViewDev;
        [SerializeField] Text versionNumberText;
        [SerializeField] Toggle vibratorToggle;
        [SerializeField] Toggle soundToggle;
        [SerializeField] Toggle musicToggle;
        [SerializeField] Toggle decorToggle;
        [SerializeField] Dropdown languageDropdown;
        [SerializeField] Dropdown qualityDropdown;
        [SerializeField] Dropdown upscalingDropdown;
        [SerializeField] GameObject upscalingInput;
        [SerializeField] Dropdown framerateDropdown;
        [SerializeField] Button achievementsButton;
        [SerializeField] Button loginOutPlayGamesButton;
        [SerializeField] Button logoutFacebookButton;
        [SerializeField] Button restorePurchaseButton;
        /// <summary>
        /// These three labels are filled once in Start from remote and cloud-save state. They are
        /// not refreshed when the player logs in or out later.
        /// </summary>
        [SerializeField] Text CoinStatut;
        [SerializeField] Text CloudAvailability;
        [SerializeField] Text CloudStatut;
        /// <summary>
        /// Cached in Awake, so Start and every handler below depend on Awake having run first.
        /// </summary>
        Cores.Settings.Manager settingsManager;
        Modes mode;
        /// <summary>
        /// Largest gap in seconds between taps of the switch-menu button before its tap count
        /// starts again from zero.
        /// </summary>
        [SerializeField] [Space] float switchMenuButtonClickBuffer = 1f;
        int switchMenuButtonClick;
        float switchMenuButtonLastClick;
        /// <summary>
        /// The tap count must exceed this value, not just reach it. With 42, the mode flips on the
        /// 43rd quick tap.
        /// </summary>
        [SerializeField] int switchMenuButtonClickNeed = 42;

        enum Modes
        {
            Settings,
            Dev,
        }

        /// <summary>
        /// Calls the Menu base Awake first, then caches the settings manager before Start reads
        /// from it. It always opens on the normal settings panel, not the developer one.
        /// </summary>
        public void Awake () {
            base.Awake();

            settingsManager = Singleton<Cores.Settings.Manager>.Instance;

            ActivateMode(Modes.Settings);
        }

        /// <summary>
        /// Each control's value is set before its listener is attached. The initial assignment
        /// therefore does not call the handler and write the same value straight back to the
        /// manager.
        /// </summary>
        public void Start () {
            // Version
            versionNumberText.text = Application.version;

            // Settings
            vibratorToggle.isOn = settingsManager.VibratorEnabled;
            vibratorToggle.onValueChanged.AddListener (VibratorOnValueChanged);

            soundToggle.isOn = settingsManager.SoundEnabled;
            soundToggle.onValueChanged.AddListener(SoundOnValueChanged);

            musicToggle.isOn = settingsManager.MusicEnabled;
            musicToggle.onValueChanged.AddListener (MusicOnValueChanged);

            decorToggle.isOn = settingsManager.DecorEnabled;
            decorToggle.onValueChanged.AddListener (DecorOnValueChanged);

            // Settings languageDropdown
            languageDropdown.options = Cores.Settings.Language.DropdownList;
            // Selects the saved entry by matching its display name, after the options list has
            // been replaced. The selection must come after that assignment so the index refers to
            // the new list.
            LanguageDropdownSelect (settingsManager.Language);
            languageDropdown.onValueChanged.AddListener (LanguageOnValueChanged);

            // Settings qualityDropdown
            qualityDropdown.options = Quality.DropdownList;
            QualityDropdownSelect (settingsManager.Quality);
            qualityDropdown.onValueChanged.AddListener (QualityOnValueChanged);

            // Settings upscalingDropdown
            upscalingDropdown.options = Upscaling.DropdownList;
            UpscalingDropdownSelect (settingsManager.Upscaling);
            upscalingDropdown.onValueChanged.AddListener (UpscalingOnValueChanged);

            // Settings framerateDropdown
            framerateDropdown.options = Framerate.DropdownList;
            FramerateDropdownSelect (settingsManager.Framerate);
            framerateDropdown.onValueChanged.AddListener (FramerateOnValueChanged);

            // Logout from facebook
            if (Singleton<Cores.Socials.Manager>.Instance.Logged)
            {
                logoutFacebookButton.gameObject.SetActive (true);
            }
            else
            {
                logoutFacebookButton.gameObject.SetActive (false);
            }
            // The restore-purchase button is hidden unconditionally. ButtonRestorePurchase stays
            // wired but cannot be reached from this screen.
            restorePurchaseButton.gameObject.SetActive (false);

            // Coin statut
            if (Remote.EnableCoin)
            {
                CoinStatut.text = "Coin Available";
            }
            else
            {
                CoinStatut.text = "Coin Unavailable";
            }

            // Cloud statut
            if (!Singleton<Cores.Saves.Clouds.Manager>.Instance.ServiceAvailable())
            {
                loginOutPlayGamesButton.gameObject.SetActive (false);
                achievementsButton.gameObject.SetActive (false);
                CloudAvailability.text = "Cloud Saves Unavailable";
            }
            else
            {
                loginOutPlayGamesButton.gameObject.SetActive (true);
                achievementsButton.gameObject.SetActive (true);
                CloudAvailability.text = "Cloud Saves Available";
                if (Singleton<Cores.Saves.Clouds.Manager>.Instance.Authenticated())
                {
                    CloudStatut.text = "Cloud Saves Connected";
                    // These triggers and the Achievements bool use the same names as
                    // ButtonLoginOutPlayGames. The animator state therefore looks the same whether
                    // login happened earlier or on this screen.
                    animator.SetTrigger("PlayGamesLogin");
                    animator.SetBool("Achievements", true);
                }
                else {
                    CloudStatut.text = "Cloud Saves Unconnected";
                    animator.SetTrigger("PlayGamesLogout");
                    animator.SetTrigger("AchievementsHideAtStart");
                    animator.SetBool("Achievements", false);
                }
            }
        }

        /// <summary>
        /// Polls the controller every frame. A back press follows the same path as the on-screen
        /// back button.
        /// </summary>
        public void Update () {
            if (Singleton<Controler>.Instance.ButtonBack ()) {
                ButtonBack ();
            }
        }

        #region Settings

        /// <summary>
        /// Writes straight through to the settings manager. No extra side effect is triggered here.
        /// </summary>
        void VibratorOnValueChanged (bool _value) {
            settingsManager.SetVibratorEnabled(_value);
        }

        void SoundOnValueChanged (bool _value) {
            settingsManager.SetSoundEnabled(_value);
        }

        /// <summary>
        /// Besides storing the flag, this turns the ambient music on or off right away so the
        /// change is heard without reloading.
        /// </summary>
        void MusicOnValueChanged (bool _value) {
            settingsManager.SetMusicEnabled(_value);

            Ambient.Activate (_value);
        }

        void DecorOnValueChanged (bool _value) {
            settingsManager.SetDecorEnabled(_value);
        }
        #endregion

        #region Settings languageDropdown

        /// <summary>
        /// Finds the index of the first option whose text equals the language's Name and selects
        /// it. For options A, B, C and a language named B, x stops at 1. The search relies on the
        /// option text matching the Name exactly.
        /// </summary>
        void LanguageDropdownSelect (Cores.Settings.Language _language) {
            int x = 0;
            foreach (var item in languageDropdown.options) {
                if (item.text == _language.Name)
                {
                    break;
                }
                x++;
            }
            languageDropdown.value = x;
        }

        /// <summary>
        /// The dropdown index is used directly as an index into Language.List, so both lists must
        /// be in the same order. UpdateLanguages runs even when the index is out of range and
        /// nothing was stored.
        /// </summary>
        void LanguageOnValueChanged (int _value) {
            if (Cores.Settings.Language.List.Count > _value)
            {
                settingsManager.SetLanguage(Cores.Settings.Language.List[_value]);
            }
            SmartLanguages.Language.UpdateLanguages();
        }
        #endregion

        #region Settings qualityDropdown

        /// <summary>
        /// Uses the same name-matching search as the language dropdown, applied to the quality
        /// options.
        /// </summary>
        void QualityDropdownSelect (Quality _quality) {
            int x = 0;
            foreach (var item in qualityDropdown.options) {
                if (item.text == _quality.Name)
                {
                    break;
                }
                x++;
            }
            qualityDropdown.value = x;
        }

        /// <summary>
        /// Stores the chosen entry and then applies it, so the change takes effect at once. The
        /// Count check skips an index beyond the list, and that case neither stores nor applies
        /// anything.
        /// </summary>
        void QualityOnValueChanged (int _value) {
            if (Quality.List.Count > _value)
            {
                settingsManager.SetQuality(Quality.List[_value]);
                Quality.List[_value].Apply();
            }
        }
        #endregion

        #region Settings upscalingDropdown

        /// <summary>
        /// Uses the same name-matching search, here over the upscaling options.
        /// </summary>
        void UpscalingDropdownSelect (Upscaling _upscaling) {
            int x = 0;
            foreach (var item in upscalingDropdown.options) {
                if (item.text == _upscaling.Name)
                {
                    break;
                }
                x++;
            }
            upscalingDropdown.value = x;
        }

        /// <summary>
        /// Works like the quality handler: it stores the entry, applies it, and ignores an index
        /// past the end of Upscaling.List.
        /// </summary>
        void UpscalingOnValueChanged (int _value) {
            if (Upscaling.List.Count > _value)
            {
                settingsManager.SetUpscaling(Upscaling.List[_value]);
                Upscaling.List[_value].Apply();
            }
        }
        #endregion

        #region Settings framerateDropdown

        /// <summary>
        /// Uses the same name-matching search, here over the framerate options.
        /// </summary>
        void FramerateDropdownSelect (Framerate _framerate) {
            int x = 0;
            foreach (var item in framerateDropdown.options) {
                if (item.text == _framerate.Name)
                {
                    break;
                }
                x++;
            }
            framerateDropdown.value = x;
        }

        /// <summary>
        /// Works like the quality handler: it stores the Framerate entry at the chosen index and
        /// applies it, guarded by the list count.
        /// </summary>
        void FramerateOnValueChanged (int _value) {
            if (Framerate.List.Count > _value)
            {
                settingsManager.SetFramerate(Framerate.List[_value]);
                Framerate.List[_value].Apply();
            }
        }
        #endregion

        #region Mode

        /// <summary>
        /// Flips between the two panels. It is only called from ButtonSwitchMenu after enough rapid
        /// taps.
        /// </summary>
        void SwitchMode () {
            switch (mode) {
                case Modes.Settings:
                    ActivateMode (Modes.Dev);
                    break;
                case Modes.Dev:
                    ActivateMode (Modes.Settings);
                    break;
                default:break;
            }
        }

        /// <summary>
        /// Records the mode before toggling the panels, so SwitchMode's next call reads the panel
        /// that is now showing.
        /// </summary>
        void ActivateMode (Modes _mode) {
            mode = _mode;

            switch (_mode)
            {
                case Modes.Settings:
                    scrollViewSettings.SetActive (true);
                    scrollViewDev.SetActive (false);
                    break;
                case Modes.Dev:
                    scrollViewSettings.SetActive (false);
                    scrollViewDev.SetActive (true);
                    break;
                default:break;
            }
        }
        #endregion

        #region Buttons Events

        /// <summary>
        /// Returns to the home screen. One task unloads this menu and loads Home and ScoreCore
        /// together, with all three reporting completion through stack.EndTask.
        /// </summary>
        public void ButtonBack () {
            EventSystemManager.Click(_callback =>
            {
                Stack stack = new Stack();
                stack.AddTask(new Task.Method(() =>
                {
                    // Three matches the three operations below, each of which is given
                    // stack.EndTask as its completion callback. Adding or removing an operation
                    // means changing this count too.
                    stack.EndTaskNeeded(3);

                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<Settings>().UnloadedDeleguate(stack.EndTask).Unload();
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<Home>().LoadedDeleguate(stack.EndTask).Load();
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<ScoreCore>().LoadedDeleguate(stack.EndTask).Load();
                }), true);

                // The core's menu mode is stopped only after all three operations have reported,
                // and then Click's callback is released.
                stack.Ended += () => {
                    Singleton<Cores.Core>.Instance.StopMenu();
                    _callback.Invoke();
                };
                stack.Start();
            }, 0.2f);
        }

        /// <summary>
        /// Reruns graphics detection as four ordered tasks. It first swaps this menu for the
        /// Loading screen, then runs the detection load, then reloads the default universe, and
        /// finally restarts the menu and swaps Loading back out for Settings.
        /// </summary>
        public void ButtonGraphicsDetection () {
            EventSystemManager.Click(_callback =>
            {
                Stack stack = new Stack();
                Universes.Data currentUniversData = Singleton<Cores.Core>.Instance.CurrentUniverse.UniversData;

                stack.AddTask(new Task.Method(() =>
                {
                    // Two completions are expected here: the Settings unload and the Loading load.
                    stack.EndTaskNeeded(2);
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<Settings>().UnloadedDeleguate(stack.EndTask).Unload();
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<Loading>().LoadedDeleguate(stack.EndTask).Load();
                    Ambient.GameStop();
                }), true);

                {
                    stack.AddTask(new Task.Method(() => {
                        // Detection finishes only when the core calls stack.EndTask. The
                        // default-universe reload that follows waits for it.
                        Singleton<Cores.Core>.Instance.LoadUniverseGraphicsDetection(stack.EndTask);
                    }), true);
                }

                stack.AddTask(new Task.Method(() => {
                    Singleton<Cores.Core>.Instance.LoadUniverseDefault(stack.EndTask, false);
                }), true);

                stack.AddTask(new Task.Method(() =>
                {
                    // The menu is restarted before the two-part swap, which again expects one
                    // EndTask from the Loading unload and one from the Settings load.
                    Singleton<Cores.Core>.Instance.StartMenu();

                    stack.EndTaskNeeded(2);
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<Loading>().UnloadedDeleguate(stack.EndTask).Unload();
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<Settings>().LoadedDeleguate(stack.EndTask).Load();
                    Ambient.GameStop();
                }), true);

                stack.Ended += _callback;
                stack.Start();
            }, 0.2f);
        }

        /// <summary>
        /// Stops ambient sound, shows the Loading screen and unloads this menu. Once the stack ends
        /// it loads the tutorial universe.
        /// </summary>
        public void ButtonTutorial () {
            EventSystemManager.Click(_callback =>
            {
                Stack stack = new Stack();
                Ambient.GameStop();

                stack.AddTask(new Task.Method(() => { MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<Loading>().LoadedDeleguate(stack.EndTask).Load(); }), true);
                // Unlike the other navigation handlers, this unload gets no completion callback
                // and is added with false rather than true.
                stack.AddTask(new Task.Method(() => { MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<Settings>().Unload(); }), false);

                stack.Ended += () => {
                    // Starts the tutorial load with a null callback, and Click's callback is
                    // released straight afterwards without waiting for that load.
                    Singleton<Cores.Core>.Instance.LoadUniverseTutorial(null, true);
                    _callback.Invoke();
                };
                stack.Start();
            }, 0.2f);
        }

        /// <summary>
        /// The stack ends when the cloud manager calls stack.EndTask after showing achievements,
        /// and only then is the click released.
        /// </summary>
        public void ButtonAchievements () {
            EventSystemManager.Click(_callback =>
            {
                Stack stack = new Stack();
                stack.AddTask(new Task.Method(() => {
                    Singleton<Cores.Saves.Clouds.Manager>.Instance.ShowAchievements(stack.EndTask);
                }), true);

                stack.Ended += _callback;
                stack.Start();
            }, 0.2f);
        }

        /// <summary>
        /// Logs out, hides the logout button through the animator, and holds the click for a fixed
        /// 2.5 seconds, presumably long enough for that animation.
        /// </summary>
        public void ButtonLogoutFacebook () {
            EventSystemManager.Click(_callback =>
            {
                Stack stack = new Stack();
                Singleton<Cores.Socials.Manager>.Instance.Logout();
                animator.SetTrigger("HideLogoutFacebook");
                stack.AddWait(2.5f);
                stack.Ended += _callback;
                stack.Start();
            }, 0.2f);
        }

        /// <summary>
        /// Logs in if not authenticated and logs out otherwise. The result callbacks update the
        /// animator. The click is released after a fixed 0.5-second wait, which starts at once and
        /// does not wait for the login or logout to finish.
        /// </summary>
        public void ButtonLoginOutPlayGames () {
            EventSystemManager.Click(_callback =>
            {
                Stack stack = new Stack();
                if (!Singleton<Cores.Saves.Clouds.Manager>.Instance.Authenticated())
                {
                    Singleton<Cores.Saves.Clouds.Manager>.Instance.Login(_success => {
                        // Success is judged by asking the manager again rather than by reading the
                        // callback's _success flag.
                        if (Singleton<Cores.Saves.Clouds.Manager>.Instance.Authenticated())
                        {
                            animator.SetTrigger("PlayGamesLogin");
                            animator.SetBool("Achievements", true);
                        }
                        else {
                            animator.SetTrigger("PlayGamesLoginError");
                        }
                    }, true, false);
                }
                else {
                    Singleton<Cores.Saves.Clouds.Manager>.Instance.Logout(_success => {
                        animator.SetTrigger("PlayGamesLogout");
                        animator.SetBool("Achievements", false);
                    });
                }

                stack.AddWait(0.5f);
                stack.Ended += _callback;
                stack.Start();
            }, 0.2f);
        }

        /// <summary>
        /// Starts a purchase restore, plays its animation, and blocks further clicks for 2.5
        /// seconds.
        /// </summary>
        public void ButtonRestorePurchase () {
            EventSystemManager.Click(_callback =>
            {
                Stack stack = new Stack();
                Singleton<Cores.Purchases.Manager>.Instance.RestorePurchases();
                animator.SetTrigger("RestorePurchase");
                stack.AddWait(2.5f);
                stack.Ended += _callback;
                stack.Start();
            }, 0.2f);
        }

        /// <summary>
        /// Swaps this menu for the Credits menu. Both operations report through stack.EndTask,
        /// which is why two completions are expected.
        /// </summary>
        public void ButtonCredits () {
            EventSystemManager.Click(_callback =>
            {
                Stack stack = new Stack();
                stack.AddTask(new Task.Method(() => {
                    stack.EndTaskNeeded(2);
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<Settings>().UnloadedDeleguate(stack.EndTask).Unload();
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<Credits>().LoadedDeleguate(stack.EndTask).Load();
                }), true);

                stack.Ended += _callback;
                stack.Start();
            }, 0.2f);
        }

        /// <summary>
        /// Bypasses Click and only checks that clicks are enabled, so fast repeated taps are all
        /// counted. A tap more than switchMenuButtonClickBuffer seconds after the previous one
        /// resets the count to zero before adding itself. For example, with a buffer of 1 and a
        /// need of 42, tapping every 0.5 seconds switches the mode on the 43rd tap, while a
        /// 1.5-second pause restarts the count at 1.
        /// </summary>
        public void ButtonSwitchMenu () {
            if (EventSystemManager.ClickEnabled())
            {
                if(switchMenuButtonLastClick + switchMenuButtonClickBuffer < Time.time)
                {
                    switchMenuButtonClick = 0;
                }
                switchMenuButtonClick++;
                switchMenuButtonLastClick = Time.time;
                if (switchMenuButtonClick > switchMenuButtonClickNeed)
                {
                    SwitchMode();
                    // Resetting after a switch means the same run of taps is needed again to
                    // switch back.
                    switchMenuButtonClick = 0;
                }
            }
        }

        /// <summary>
        /// The developer buttons below each run one task added with false and release the click
        /// when the stack ends.
        /// </summary>
        public void ButtonFpsCounter () {
            EventSystemManager.Click(_callback =>
            {
                Stack stack = new Stack();
                stack.AddTask(new Task.Method(() => {
                    Singleton<DevTool>.Instance.FpsCounterSwitchActivate();
                }), false);
                stack.Ended += _callback;
                stack.Start();
            }, 0.2f);
        }

        public void ButtonDeleteSave () {
            EventSystemManager.Click(_callback =>
            {
                Stack stack = new Stack();
                stack.AddTask(new Task.Method(() => {
                    // Removes every key stored in PlayerPrefs, not just the ones this menu writes.
                    PlayerPrefs.DeleteAll ();
                }), false);
                stack.Ended += _callback;
                stack.Start();
            }, 0.2f);
        }

        public void ButtonUnlockAll () {
            EventSystemManager.Click(_callback =>
            {
                Stack stack = new Stack();
                stack.AddTask(new Task.Method(() => {
                    // The Unlock-all and Lock-all buttons vary the first Force argument, and the
                    // hat buttons vary the second. Passing Default leaves the other group as is.
                    Singleton<Cores.Core>.Instance.UniverseList.Initialize(Universes.Data.Force.Unlock, Universes.Data.Force.Default);
                }), false);
                stack.Ended += _callback;
                stack.Start();
            }, 0.2f);
        }

        public void ButtonLockAll () {
            EventSystemManager.Click(_callback =>
            {
                Stack stack = new Stack();
                stack.AddTask(new Task.Method(() => {
                    Singleton<Cores.Core>.Instance.UniverseList.Initialize(Universes.Data.Force.Lock, Universes.Data.Force.Default);
                }), false);
                stack.Ended += _callback;
                stack.Start();
            }, 0.2f);
        }

        public void ButtonUnlockAllHats () {
            EventSystemManager.Click(_callback =>
            {
                Stack stack = new Stack();
                stack.AddTask(new Task.Method(() => {
                    Singleton<Cores.Core>.Instance.UniverseList.Initialize(Universes.Data.Force.Default, Universes.Data.Force.Unlock);
                }), false);
                stack.Ended += _callback;
                stack.Start();
            }, 0.2f);
        }

        public void ButtonLockAllHats () {
            EventSystemManager.Click(_callback =>
            {
                Stack stack = new Stack();
                stack.AddTask(new Task.Method(() => {
                    Singleton<Cores.Core>.Instance.UniverseList.Initialize(Universes.Data.Force.Default, Universes.Data.Force.Lock);
                }), false);
                stack.Ended += _callback;
                stack.Start();
            }, 0.2f);
        }

        public void ButtonGive1000Points () {
            EventSystemManager.Click(_callback =>
            {
                Stack stack = new Stack();
                stack.AddTask(new Task.Method(() => {
                    // Adds 1000 to the score, passing 0.5 as a second argument. The remove button
                    // below uses the same pattern.
                    Singleton<Cores.Core>.Instance.AddScore(1000, 0.5f);
                }), false);
                stack.Ended += _callback;
                stack.Start();
            }, 0.2f);
        }

        public void ButtonRemove100Points () {
            EventSystemManager.Click(_callback =>
            {
                Stack stack = new Stack();
                stack.AddTask(new Task.Method(() => {
                    Singleton<Cores.Core>.Instance.RemoveScore(100, 0.5f);
                }), false);
                stack.Ended += _callback;
                stack.Start();
            }, 0.2f);
        }

        public void Button999Points () {
            EventSystemManager.Click(_callback =>
            {
                Stack stack = new Stack();
                stack.AddTask(new Task.Method(() => {
                    // Sets the score to exactly 999 instead of adding to or removing from it.
                    Singleton<Cores.Core>.Instance.SetScore(999);
                }), false);
                stack.Ended += _callback;
                stack.Start();
            }, 0.2f);
        }

        public void ButtonCloudManage () {
            EventSystemManager.Click(_callback =>
            {
                Stack stack = new Stack();
                stack.AddTask(new Task.Method(() => {
                    // Opens the cloud save manager's ManageSaves call. The task does not pass
                    // stack.EndTask, and it is added with false.
                    Singleton<Cores.Saves.Clouds.Manager>.Instance.ManageSaves();
                }), false);
                stack.Ended += _callback;
                stack.Start();
            }, 0.2f);
        }
        #endregion
    }
}
