using UnityEngine;
using UnityEngine.UI;

using MenuBuilders;

namespace Menus
{
    /// <summary>
    /// The loading indicator, showing when change scene... But also show a message if any.
    /// </summary>
    public class Loading : Menu
    {
        private float								loadAtTime;
        private bool								loaded;

        [SerializeField]    private float				minLoadTime				= 2.0f;

        private bool								unloadedMenuCall;

        [SerializeField]    private Text				infoText;
        private bool								activateInfo;
        private bool								activatePresent;
        [SerializeField]    private CanvasGroup 		background;

        [Space]
        [SerializeField]    private Transform			snake;
        [SerializeField]    private float				snakeSpeedRotation		= 72.0f;
        private Vector3								localRotation;

        [Space]
        [SerializeField]    private bool				debugWaiting;
        [SerializeField]    private bool				debugBackground;

        private MenuAbstract.UnloadedDeleguate		unloadedDeleguate;
        private System.Action						unloadedStartDeleguate;

        /// <summary>
        /// Called on the first frame to initialize some values if needed.
        /// </summary>
        public void Start()
        {
            // The minimum load time is measured from here.
            loadAtTime								= Time.time;

            // Info text or present requested before Start are shown once the animator runs.
            if (activateInfo)
            {
                this.animator.SetTrigger("ShowInfo");
            }
            if (activatePresent)
            {
                this.animator.SetTrigger("ShowPresent");
            }
            if (debugBackground)
            {
                background.alpha					= 0.5f;
            }

            // A random starting angle keeps the spinner from always starting at the same position.
            localRotation							= new Vector3(0.0f, 0.0f, Random.Range(0.0f, 360.0f));
            snake.localRotation						= Quaternion.Euler(localRotation);

            return;
        }

        /// <summary>
        /// Called on each fixed.
        /// </summary>
        public void FixedUpdate()
        {
            // Advancing in FixedUpdate makes the speed degrees per second regardless of frame
            // rate; 72 gives one turn every 5 s.
            localRotation.z							+= snakeSpeedRotation * Time.fixedDeltaTime;

            snake.localRotation						= Quaternion.Euler(localRotation);

            return;
        }

        /// <summary>
        /// Called on each frame.
        /// </summary>
        public void Update()
        {
            if (
                loaded																// The loading has been loaded
                && !unloadedMenuCall												// The menu is not called for unloaded
                && Time.time - loadAtTime > minLoadTime								// And after the minimum load time
                )
            {
                // The flag ensures Unload is requested only once, even though Update keeps running
                // during the unload.
                unloadedMenuCall					= true;

                this.manager.Unloader<Loading>().UnloadedDeleguate(unloadedDeleguate).Unload();
                // The start delegate fires right after the unload is requested, before the
                // unloaded delegate.
                if (unloadedStartDeleguate != null)
                {
                    unloadedStartDeleguate();
                }
            }
        }

        /// <summary>
        /// Called when the loading has already loaded.
        /// </summary>
        public void AlreadyLoad()
        {
            this.animator.SetBool("AlreadyLoad", true);
        }

        /// <summary>
        /// Set the minimum loading time.
        /// </summary>
        /// <param name="_minLoadTime">The minimum load time in second.</param>
        public void SetMinLoadTime(float _minLoadTime)
        {
            // Can be changed at any time before the check in Update succeeds; it is still measured
            // from Start.
            minLoadTime				= _minLoadTime;
        }

        /// <summary>
        /// Show the present near the Script Snake.
        /// </summary>
        public void ShowPresent()
        {
            activatePresent			= true;
            this.animator.SetTrigger("ShowPresent");

            return;
        }
        /// <summary>
        /// Hide the present.
        /// </summary>
        public void HidePresent()
        {
            activatePresent			= false;
            this.animator.SetTrigger("HidePresent");

            return;
        }


        /// <summary>
        /// Set the info text.
        /// </summary>
        /// <param name="_text">The info text.</param>
        public void SetInfoText(string _text)
        {
            activateInfo			= true;

            infoText.text			= _text;
            this.animator.SetTrigger("ShowInfo");

            return;
        }
        /// <summary>
        /// Disable the info text.
        /// </summary>
        public void DisableInfoText()
        {
            activateInfo			= false;
            this.animator.SetTrigger("HideInfo");

            return;
        }


        /// <summary>
        /// Called when the loading is loaded.
        /// </summary>
        /// <param name="_unloadedDeleguate">The function to call when the loading menu has unloaded.</param>
        /// <param name="_unloadedStartDeleguate">The function to call when the loading menu will start to unload.</param>
        public void Loaded( MenuAbstract.UnloadedDeleguate _unloadedDeleguate = null, System.Action _unloadedStartDeleguate = null)
        {
            // Both delegates are optional; unloading begins only after this call and minLoadTime.
            unloadedDeleguate		= _unloadedDeleguate;
            unloadedStartDeleguate	= _unloadedStartDeleguate;

            loaded					= true;
        }


        
        public void ButtonSomething()
        {
            return;
        }
    }
}
