/*
 * Base input controller kept as a singleton. Each virtual API method returns a neutral default of
 * false, 0 or a zero vector, so a derived controller overrides only the inputs it handles. The
 * rest stay inert.
 */
using UnityEngine;
using DesignPatterns;
using Lean.Touch;
using Controlers.Touches;

namespace Controlers
{
    [DesignPatterns.Singleton(true)]
    public class Controler : Singleton<Controler>
    {
        /// <summary>
        /// This always adds a Touch controller to the singleton's game object and assigns it to
        /// instance, whatever the device.
        /// </summary>
        public static void CreateInstance()
        {
            instance = singletonGameObject.AddComponent<Touch>();
        }

        #region API

        public virtual bool StartGame()
        {
            return false;
        }
        public virtual bool PauseGame()
        {
            return false;
        }
        public virtual bool ResetGame()
        {
            return false;
        }
        public virtual float CharacterRotation()
        {
            return 0.0f;
        }
        public virtual bool CharacterPower()
        {
            return false;
        }
        public virtual Vector2 RotateAroundPlanet()
        {
            return Vector2.zero;
        }
        public virtual float RotateAxePlanet()
        {
            return 0.0f;
        }
        public virtual float ZoomAroundPlanet()
        {
            return 0.0f;
        }
        public virtual bool ScrollSelectionNext()
        {
            return false;
        }
        public virtual bool ScrollSelectionPrev()
        {
            return false;
        }
        public virtual bool ClickEgg()
        {
            return false;
        }
        public virtual bool ButtonBack()
        {
            return false;
        }

        #endregion
    }
}
