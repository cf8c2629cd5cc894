/*
 * Keyboard and mouse controller with no state of its own. Every query reads Unity's Input directly
 * when called. GetKeyDown and GetMouseButtonUp are true only in the frame of the press or release,
 * while GetKey stays true as long as the key is held.
 */
using UnityEngine;
using Utils;
using DesignPatterns;

namespace Controlers
{
    public class MouseKeyboard : Controler
    {
        public override bool StartGame()
        {
            // The && binds tighter than ||, so a left mouse release counts only when not over UI,
            // while Space always counts.
            return Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonUp(0) && !EventSystemManager.IsPointerOverGameObject();
        }

        public override bool PauseGame()
        {
            return Input.GetKeyDown(KeyCode.Escape);
        }

        public override bool ResetGame()
        {
            // Space also drives CharacterPower and ClickEgg, so one press triggers each of these
            // that is polled in that frame.
            return Input.GetKeyDown(KeyCode.Space);
        }

        public override float CharacterRotation()
        {
            if (Input.GetKey(KeyCode.LeftArrow))
                return -1.0f;
            else if (Input.GetKey(KeyCode.RightArrow))
                return 1.0f;
            return 0.0f;
        }

        public override bool CharacterPower()
        {
            return Input.GetKeyDown(KeyCode.Space);
        }

        public override Vector2 RotateAroundPlanet()
        {
            float hor = 0.0f;
            float ver = 0.0f;

            if (Input.GetKey(KeyCode.RightArrow))
                hor++;
            if (Input.GetKey(KeyCode.LeftArrow))
                hor--;
            if (Input.GetKey(KeyCode.UpArrow))
                ver++;
            if (Input.GetKey(KeyCode.DownArrow))
                ver--;

            // Normalizing keeps a diagonal at length 1, and no keys held yields the zero vector.
            return new Vector2(hor, ver).normalized;
        }

        public override float RotateAxePlanet()
        {
            // PageUp and PageDown also drive ZoomAroundPlanet, so both react to the same press.
            if (Input.GetKey(KeyCode.PageUp))
                return 1.0f;
            else if (Input.GetKey(KeyCode.PageDown))
                return -1.0f;
            return 0.0f;
        }

        public override float ZoomAroundPlanet()
        {
            float zoom = 0.0f;

            if (Input.GetKey(KeyCode.PageUp))
                zoom++;
            if (Input.GetKey(KeyCode.PageDown))
                zoom--;
            return zoom;
        }

        public override bool ScrollSelectionNext()
        {
            // These use GetKeyDown, so a held arrow scrolls once, while the rotation methods use
            // GetKey on the same arrows every frame.
            return Input.GetKeyDown(KeyCode.RightArrow);
        }

        public override bool ScrollSelectionPrev()
        {
            return Input.GetKeyDown(KeyCode.LeftArrow);
        }

        public override bool ClickEgg()
        {
            return Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonUp(0);
        }

        public override bool ButtonBack()
        {
            return Input.GetKeyDown(KeyCode.Escape);
        }
    }
}
