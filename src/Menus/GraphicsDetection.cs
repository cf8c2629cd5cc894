/*
 * Finds graphics settings that reach an acceptable framerate and saves them. Start applies Ultra
 * quality with Upscaling1 and builds the lists of fallback qualities, upscalings by screen size,
 * and target framerates. Update runs a state machine. Wait lets the settings settle. Analysys
 * counts frames to measure fps, then moves to Exit if fps is enough or to Downgrade otherwise.
 * Downgrade applies the next quality/upscaling pair and goes back to Wait. Exit picks a framerate,
 * stores the three settings in the settings manager, runs Callback, unloads the menu and parks in
 * WaitExit.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using SmartLanguages;

using MenuBuilders;
using DesignPatterns;
using Stacks;
using Stacks.Tasks;

using Cores.Settings;
using Cores.Saves;

namespace Menus
{
    public class GraphicsDetection : Menu
    {
        #region variables

        [Header("Debug")]
        [SerializeField]                private bool							debug;

        [Header("Infos Text")]
        [SerializeField]                private Canvas							canvas;
        [SerializeField]                private Text							textInfoQuality;
        [SerializeField]                private Text							textInfoUpscaling;
        [SerializeField]                private Text							textInfoFps;
        [SerializeField]                private Text							textInfoExit;

        /// <summary>
        /// Starts as Wait, the enum's first value, so detection begins without an explicit
        /// assignment.
        /// </summary>
        private Steps								step;
        /// <summary>
        /// Counts downgrades applied so far. It also encodes the next pair: quality index n %
        /// qualities.Count and upscaling index n / qualities.Count.
        /// </summary>
        private int									settingsNumber;
        private float								waitTime;
        /// <summary>
        /// waitStarted and analysisStarted mark the first frame of their step, so that step's start
        /// values are set only once.
        /// </summary>
        private bool								waitStarted;
        private bool								analysisStarted;
        private int									startAnalysisFrame;
        private float								startAnalysisTime;

        private int									fps;
        private Quality								currentQuality;
        private Upscaling							currentUpscaling;
        private List<Quality>						qualities;
        private List<Upscaling>						upscalings;
        private List<Framerate>						framerates;

        private Action								callback;

        [Header("Steps Settings")]
        [SerializeField]                private float				firstWaitDuration		= 0.5f;
        [SerializeField]                private float				waitDuration			= 0.5f;
        [SerializeField]                private float				analysisDuration		= 1.0f;
        /// <summary>
        /// Subtracted from each target. With 1, a measured 59 fps still counts as 60.
        /// </summary>
        [SerializeField]				[Tooltip("In frames")]
                                                private int					framerateError			= 1;

        #endregion

        /// <summary>
        /// WaitExit has no case in Update, so once Exit has run nothing more happens while the menu
        /// unloads.
        /// </summary>
        private enum					Steps
        {
            Wait,
            Analysys,
            Downgrade,
            Exit,
            WaitExit,
        }

        public Action						Callback			{ set { callback = value; } }

        private void SetCurrentQuality(Quality _quality)
        {
            currentQuality = _quality;
            currentQuality.Apply();

            textInfoQuality.text = currentQuality.Name;

            return;
        }
        private void SetCurrentUpscaling(Upscaling _upscaling)
        {
            currentUpscaling = _upscaling;
            currentUpscaling.Apply();

            textInfoUpscaling.text = currentUpscaling.Name;

            return;
        }

        public void Start()
        {
            this.SetCurrentQuality(Quality.Ultra);
            this.SetCurrentUpscaling(Upscaling.Upscaling1);

            qualities = new List<Quality> {
                Quality.High,
                Quality.Low,
            };
            upscalings = new List<Upscaling> {
                Upscaling.Upscaling1,
            };
            // The shorter screen side picks how many upscaling fallbacks are tried. For 1080x1920
            // it is 1080, which adds Upscaling2 but not Upscaling3, giving [Upscaling1,
            // Upscaling2].
            int smallestScreen = (Screen.width > Screen.height ? Screen.height : Screen.width);
            if (smallestScreen >= 800)
            {
                upscalings.Add(Upscaling.Upscaling2);
            }
            if (smallestScreen >= 1200)
            {
                upscalings.Add(Upscaling.Upscaling3);
            }
            if (smallestScreen >= 1600)
            {
                upscalings.Add(Upscaling.Upscaling4);
            }

            framerates = new List<Framerate> {
                Framerate.Framerate60,
                Framerate.Framerate50,
                Framerate.Framerate40,
                Framerate.Framerate30,
            };

            // -1 is Unity's platform default, so a framerate limit applied earlier does not cap
            // the measurement.
            Application.targetFrameRate = -1;

            textInfoFps.text					= "...";
            textInfoExit.text					= "...";

            // In debug the canvas is drawn above other canvases, so the info texts stay visible.
            this.canvas.sortingOrder			= (debug ? 1000 : 0);

            if (this.manager.MenuIsLoaded<Loading>())
            {
                Loading loading					= this.manager.GetLoadedMenu<Loading>();

                // The label is looked up for the language currently chosen in the settings.
                loading.SetInfoText(Resources.Load<SmartLanguages.Data>("Languages/SettingsButtonGraphicsDetectionLabel").GetInLanguage(Cores.Settings.Manager.Instance.Language));
            }

            // Disable the screen sleep timeout on mobile
            UnityEngine.Screen.sleepTimeout					= UnityEngine.SleepTimeout.NeverSleep;

            return;
        }

        public void Update()
        {
            switch (step)
            {
                case Steps.Wait:
                    if (!waitStarted)
                    {
                        waitStarted							= true;

                        waitTime							= waitDuration + firstWaitDuration;
                        firstWaitDuration					= 0.0f;

                        textInfoExit.text					= "Wait";
                    }
                    else
                    {
                        // Time is counted down from the second frame of the wait, because the
                        // first frame only sets it.
                        waitTime							-= Time.deltaTime;
                    }

                    if (waitTime < 0.0f)
                    {
                        waitStarted							= false;

                        step								= Steps.Analysys;
                    }

                    break;
                case Steps.Analysys:
                    if (!analysisStarted)
                    {
                        analysisStarted						= true;

                        startAnalysisFrame					= Time.frameCount;
                        startAnalysisTime					= Time.time;

                        textInfoExit.text					= "Analysis";
                    }

                    if (startAnalysisTime + analysisDuration <= Time.time)
                    {
                        analysisStarted						= false;

                        // Frames rendered divided by seconds elapsed. For example, 58 frames over
                        // 1.02 s gives 56.86, rounded to 57.
                        fps									= Mathf.RoundToInt((Time.frameCount - startAnalysisFrame) / (Time.time - startAnalysisTime));
                        textInfoFps.text					= fps.ToString();

                        // How many of the top targets are accepted grows with the downgrades
                        // tried. With 2 qualities and 2 upscalings the divisor is 4.
                        // settingsNumber 0 to 3 gives sqrt(0..3) floored, clamped to 1, so only 60
                        // fps is accepted. At 4, sqrt(4) = 2, so 50 fps is accepted too.
                        int fpsIndex						= Mathf.FloorToInt(Mathf.Sqrt(framerates.Count * ((float)settingsNumber / (qualities.Count + upscalings.Count))));
                        if (fpsIndex < 1)
                        {
                            fpsIndex						= 1;
                        }
                        else if (fpsIndex > framerates.Count)
                        {
                            fpsIndex						= framerates.Count;
                        }

                        bool fpsIsEnough				= false;
                        // Only the first fpsIndex targets are checked, highest first, each less
                        // the tolerance.
                        for (int i = 0; i < fpsIndex; ++i)
                        {
                            if (fps							>= framerates[i].Fps - framerateError)
                            {
                                fpsIsEnough					= true;
                                break;
                            }
                        }

                        if (fpsIsEnough)
                        {
                            step							= Steps.Exit;
                        }
                        else
                        {
                            step							= Steps.Downgrade;
                        }

                    }

                    break;
                case Steps.Downgrade:
                    textInfoExit.text						= "Downgrade";

                    // Example with 2 qualities: n = 3 gives quality 1 (Low) and upscaling (3 - 1)
                    // / 2 = 1.
                    int qualityIndex						= settingsNumber % qualities.Count;
                    int upscalingIndex						= (settingsNumber - qualityIndex) / qualities.Count;

                    // Every pair has been tried, so detection ends with the last pair applied,
                    // even though fps was not enough.
                    if (upscalingIndex >= upscalings.Count)
                    {
                        step								= Steps.Exit;
                    }
                    else
                    {
                        this.SetCurrentQuality(qualities[qualityIndex]);
                        this.SetCurrentUpscaling(upscalings[upscalingIndex]);

                        settingsNumber++;

                        step								= Steps.Wait;
                    }

                    break;
                case Steps.Exit:
                    textInfoExit.text						= "Finish";

                    Framerate framerate						= Framerate.Framerate30;
                    // Takes the first (highest) target the last measured fps reaches within the
                    // tolerance. If none is reached, Framerate30 is kept.
                    foreach (Framerate setting in framerates)
                    {
                        if (fps								>= setting.Fps - framerateError)
                        {
                            framerate						= setting;

                            break;
                        }
                    }

                    textInfoExit.text						= "Finish " + framerate.Fps;

                    Cores.Settings.Manager manager			= Cores.Settings.Manager.Instance;

                    // Each setting is stored in the manager and then applied from the manager's
                    // own value.
                    manager.SetFramerate(framerate);
                    manager.Framerate.Apply();
                    manager.SetQuality(currentQuality);
                    manager.Quality.Apply();
                    manager.SetUpscaling(currentUpscaling);
                    manager.Upscaling.Apply();

                    // Enable the screen sleep timeout on mobile
                    UnityEngine.Screen.sleepTimeout					= UnityEngine.SleepTimeout.SystemSetting;

                    Setting.SetLoadGraphicsDetection(false);

                    // The callback runs before Unload is called.
                    if (callback != null)
                    {
                        callback();
                    }

                    this.manager.Unloader<GraphicsDetection>().Unload();

                    // Leaving Exit here keeps the save and Unload from running again on later
                    // frames.
                    step									= Steps.WaitExit;

                    break;
            }

            return;
        }
    }
}
