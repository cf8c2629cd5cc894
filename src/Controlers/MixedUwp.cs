/*
 * Combines touch gestures read through Lean Touch with keyboard and mouse fallbacks. Awake
 * subscribes to Lean Touch's tap event, and OnFingerTap records the frame of each tap and whether
 * it started over GUI. StartGame and ClickEgg then treat a tap as live only while Time.frameCount
 * still equals that frame. Update refreshes the finger list each frame and runs a short timer that
 * decides when two simultaneous touches count as a deliberate two-finger hold. The gesture and
 * power queries read the list and the flag that Update leaves behind. PauseGame, ResetGame and the
 * scroll methods keep the base defaults.
 */
using System.Collections.Generic;
using UnityEngine;
using Lean.Touch;
using Controlers.Touches;
using Utils;
using DesignPatterns;

namespace Controlers
{
    public class MixedUwp : Controler
    {

        /// <summary>
        /// Dead zone as a fraction of half the screen width, measured from the horizontal centre.
        /// On a 1000 px wide screen it is 500 * 0.2 = 100 px.
        /// </summary>
        [SerializeField] private float percentDeadZone = 0.2f;
        /// <summary>
        /// Scales the one-finger drag delta used by RotateAroundPlanet.
        /// </summary>
        [SerializeField] private float slideFactor = 0.1f;
        [SerializeField] private float twistFactor = 1.0f;
        /// <summary>
        /// Scales how far the pinch ratio departs from 1 in ZoomAroundPlanet.
        /// </summary>
        [SerializeField] private float pinchFactor = 25.0f;

        private bool onFingerTapOnGui = false;
        /// <summary>
        /// Holds -1 until the first tap arrives.
        /// </summary>
        private int onFingerTapFrame = -1;

        private List<LeanFinger> fingers = new List<LeanFinger>();
        private LeanTouchManager leanTouchManager;

        /// <summary>
        /// Time in seconds that two touches must last before twoFingersTouch is set. A start time
        /// of -1 means no two-finger contact is being timed.
        /// </summary>
        private float twoFingersTouchBuffer = 0.05f;
        private float twoFingersTouchStartAt = -1.0f;

        private bool twoFingersTouch = false;

        public void Awake()
        {
            // After the singleton setup, this caches the LeanTouchManager instance and starts
            // listening for taps.
            base.Awake();
            leanTouchManager = LeanTouchManager.Instance;
            LeanTouch.OnFingerTap += OnFingerTap;
        }

        public void Update()
        {
            // The gesture methods count and read this list, so they see the fingers as of this
            // frame's Update.
            fingers = LeanTouch.GetFingers(false, 0, null);

            if(Input.touchCount == 2)
            {
                // The first frame with two touches only stamps the start time and returns, so the
                // flag cannot turn on in that same frame.
                if (twoFingersTouchStartAt == -1.0f)
                {
                    twoFingersTouchStartAt = Time.time;
                    return;
                }

                // With a start at 10.00 s, the flag turns on in the first frame where Time.time is
                // at least 10.05.
                if (twoFingersTouchStartAt + twoFingersTouchBuffer <= Time.time)
                {
                    twoFingersTouch = true;
                }
                
            }
            else
            {
                // Any touch count other than two cancels the timer and clears the flag, so lifting
                // a finger restarts the wait.
                twoFingersTouchStartAt = -1.0f;
                twoFingersTouch = false;
            }
        }

        private bool TouchScreen()
        {
            // True only for exactly one touch that is still down (began, moved or stationary) and
            // not over a UI element.
            return Input.touchCount == 1 && 
               (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary) &&
               !EventSystemManager.IsPointerOverGameObject(Input.touches[0].fingerId);
        }

        private void OnFingerTap(LeanFinger _leanFinger)
        {
            onFingerTapFrame = Time.frameCount;
            onFingerTapOnGui = _leanFinger.StartedOverGui;
        }

        public override bool StartGame()
        {
            // The && operators bind tighter than ||, giving three alternatives. These are a Space
            // press, a left mouse release not over UI, and a tap in this very frame that did not
            // start over GUI.
            return Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonUp(0) && !EventSystemManager.IsPointerOverGameObject() || onFingerTapFrame == Time.frameCount && !onFingerTapOnGui;
        }

        public override float CharacterRotation()
        {
            if(TouchScreen())
            {
                Vector2 position = Input.GetTouch(0).position;

                // Example on a 1000 px wide screen: a touch at x=900 gives distFromCenter 400
                // against a tolerance of 100. If it passes the dead zone test, it returns 1
                // because the distance is positive. Any x left of centre returns -1.
                float distFromCenter = position.x - Screen.width / 2.0f;
                float toleranceDeadZone = Screen.width / 2.0f * percentDeadZone;

                if(distFromCenter.Sqr() < toleranceDeadZone.Sqr())
                {
                    return 0.0f;
                }

                if(distFromCenter > 0.0f)
                {
                    return 1.0f;
                }
                else
                {
                    return -1.0f;
                }
            }
            else  if (Input.GetKey(KeyCode.LeftArrow))
                return -1.0f;
            else if (Input.GetKey(KeyCode.RightArrow))
                return 1.0f;
            return 0.0f;
        }

        public override bool CharacterPower()
        {
            // Power needs the timed two-finger hold, both touches outside the dead zone, and the
            // touches on opposite sides of the centre. Otherwise it falls back to Space.
            if (twoFingersTouch)
            {
                Vector2 positionA = Input.GetTouch(0).position;
                Vector2 positionB = Input.GetTouch(1).position;

                float distFromCenterA = positionA.x - Screen.width / 2.0f;
                float distFromCenterB = positionB.x - Screen.width / 2.0f;

                // Sqr is applied to the tolerance here, so it is compared directly with Sqr of
                // each distance.
                float toleranceDeadZone = (Screen.width / 2.0f * percentDeadZone).Sqr();

                if (distFromCenterA.Sqr() > toleranceDeadZone
                    && distFromCenterB.Sqr() > toleranceDeadZone)
                {
                    // The opposite signs require one finger on each half of the screen. A touch
                    // exactly on the centre line never qualifies.
                    if ((distFromCenterA > 0.0f && distFromCenterB < 0.0f) || (distFromCenterA < 0.0f && distFromCenterB > 0.0f))
                    {
                        return true;
                    }
                }
            }

            return Input.GetKeyDown(KeyCode.Space);
        }

        public override Vector2 RotateAroundPlanet()
        {
            if(fingers.Count == 1)
            {
                // The drag delta is negated and scaled. For example, a delta of (20, 0) with
                // slideFactor 0.1 yields (-2, 0).
                return -LeanGesture.GetScaledDelta(fingers) * slideFactor;
            }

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

            // Normalizing keeps a diagonal at length 1, and no keys held gives the zero vector.
            return new Vector2(hor, ver).normalized;
        }

        public override float RotateAxePlanet()
        {
            if(fingers.Count == 2)
            {
                // The twist angle is negated and scaled. PageUp and PageDown apply only without
                // two fingers, and PageUp wins when both are held.
                return -LeanGesture.GetTwistDegrees(fingers) * twistFactor;
            }
            else if (Input.GetKey(KeyCode.PageUp))
                return 1.0f;
            else if (Input.GetKey(KeyCode.PageDown))
                return -1.0f;
            return 0.0f;
        }

        public override float ZoomAroundPlanet()
        {
            if(fingers.Count == 2)
            {
                // A pinch ratio of 0.98 gives (1 - 0.98) * 25 = 0.5, and a ratio of exactly 1
                // gives 0.
                return (1.0f - LeanGesture.GetPinchRatio(fingers, 0.0f)) * pinchFactor;
            }

            float zoom = 0.0f;

            // These are the same keys RotateAxePlanet reads, so one key press both rotates and
            // zooms. Holding both keys cancels the zoom to 0.
            if (Input.GetKey(KeyCode.PageUp))
                zoom++;
            if (Input.GetKey(KeyCode.PageDown))
                zoom--;
            return zoom;
        }

        public override bool ClickEgg()
        {
            // Unlike StartGame, this counts taps that started over GUI and mouse releases over UI.
            return onFingerTapFrame == Time.frameCount || Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonUp(0);
        }

        public override bool ButtonBack()
        {
            return Input.GetKeyDown(KeyCode.Escape);
        }
    }
}
