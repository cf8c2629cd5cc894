/*
 * Controls the egg-opening screen. Each frame it pins the universe title at a fixed fraction of
 * the screen height. It also sets the "NoTouch" animator bool once no touch has come for
 * touchTimeBuffer seconds; TouchScreen resets that timer. Finish runs a stack that first unloads
 * this menu, then loads Death, ScoreGame and ScoreCore together, and calls the callback once all
 * three have loaded.
 */
using UnityEngine;
using UnityEngine.UI;

using MenuBuilders;

using Cores;
using DesignPatterns;
using Cores.Datas;
using Utils;

using Stacks;
using Stacks.Tasks;

namespace Menus
{
    /// <summary>
    /// Egg opening on Game Over where you can win a new cosmetic.
    /// </summary>
    public class OpenEgg : Menu
    {
        [SerializeField]    private Image				imageBackground;
        [SerializeField]    private Text				universeTitle;
        private Transform							universeTitleTransform;
        [SerializeField]    [Range(0.0f, 1.0f)]
        private float								universeTitlePositionPercent	= 0.2f;

        /// <summary>
        /// Time of the last touch, compared in Update against touchTimeBuffer.
        /// </summary>
        private float								lastTouch;
        [SerializeField]    private float				touchTimeBufferFirst		= 2.0f;
        [SerializeField]    private float				touchTimeBuffer				= 5.0f;

        public Text									UniverseTitle { get { return universeTitle; } }
        
        public void Awake()
        {
            base.Awake();

            universeTitleTransform					= universeTitle.rectTransform;
        }

        public void Start()
        {
            // Backdates the last touch so the first idle hint appears touchTimeBufferFirst seconds
            // after Start. Starting at 10 s with the defaults gives lastTouch 7, and NoTouch turns
            // on after 12 s.
            lastTouch								= Time.time - touchTimeBuffer + touchTimeBufferFirst;

            return;
        }

        public void Update()
        {
            // Position
            Vector3 position						= universeTitleTransform.position;
            // The fraction is measured down from the top: 0.2 on a 1920-pixel-tall screen gives y
            // = 1536. Only y changes, and it is recomputed every frame.
            position.y								= Screen.height * (1.0f - universeTitlePositionPercent);
            universeTitleTransform.position			= position;

            if (lastTouch + touchTimeBuffer < Time.time)
            {
                this.animator.SetBool("NoTouch", true);
            }
            else
            {
                this.animator.SetBool("NoTouch", false);
            }

            return;
        }

        public void SetBackgroundColor(Color _color)
        {
            // Only the colour channels change; the background keeps its alpha.
            imageBackground.color					= ColorExtensions.ToColorPreserveAlpha(imageBackground.color, _color);

            return;
        }

        public void Finish(System.Action _callback)
        {
            Stack stack								= new Stack();

            // The first task ends when the unload reports, so the loads in the second task start
            // after this menu is gone.
            stack.AddTask(new Task.Method(() =>
            {
                manager.Unloader<OpenEgg>().UnloadedDeleguate(stack.EndTask).Unload();
            }), true);
            stack.AddTask(new Task.Method(() =>
            {
                // The second task needs three EndTask calls, one from each load below.
                stack.EndTaskNeeded(3);

                manager
                    .Loader<Death>()
                    .LoadedDeleguate(stack.EndTask)
                    .Load();

                manager
                    .Loader<ScoreGame>()
                    .LoadedDeleguate(stack.EndTask)
                    .Load();

                manager
                    .Loader<ScoreCore>()
                    .LoadedDeleguate(stack.EndTask)
                    .Load();
            }), true);

            stack.Ended								+= _callback;
            stack.Start();

            return;
        }

        public void TouchScreen()
        {
            lastTouch								= Time.time;

            return;
        }
        public void EggOpened()
        {
            this.animator.SetTrigger("EggOpened");

            return;
        }
    }
}
