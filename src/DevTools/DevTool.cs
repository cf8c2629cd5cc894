/*
 * A singleton holding the FPS counter object so it can be shown, hidden or toggled; the counter's
 * visibility is simply that object's own active flag.
 */
namespace DevTools
{
    //
    // Usings
    //

    using DesignPatterns;

    using UnityEngine;

    using Universes;


    [Singleton(true, "Cores/DevTool")]   
    public class DevTool : Singleton<DevTool>
    {
        //
        // Variables
        //
        // serialize

        [SerializeField] private GameObject fpsCounter;

        //
        // Properties
        //
        // public

        public bool FpsCounterActivate { get { return fpsCounter.activeSelf; } }

        //
        // Methods
        //
        // public

        public void FpsCounterSetActive (bool _value)
        {
            fpsCounter.SetActive(_value);
        }

        public void FpsCounterSwitchActivate ()
        {
            // Flips based on activeSelf, so an inactive parent does not affect the toggle.
            fpsCounter.SetActive(!fpsCounter.activeSelf);
        }
    }
}
