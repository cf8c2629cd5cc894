/*
 * Touch-only controller that tracks fingers the same way MixedUwp does, but with no keyboard
 * fallbacks except Escape for ButtonBack. Awake hooks Lean Touch's tap event, and OnFingerTap
 * stamps each tap with its frame. StartGame and ClickEgg accept a tap only in that frame. Update
 * refreshes the finger list and times two simultaneous touches before raising the two-finger flag
 * that CharacterPower reads. PauseGame, ResetGame and the scroll methods keep the base defaults,
 * so they are always false here.
 */
using System.Collections.Generic;
using UnityEngine;
using Lean.Touch;
using Controlers.Touches;
using Utils;

namespace Controlers
{
    public class Touch : Controler
    {

        /// <summary>
        /// Half-width fraction around the screen centre where a single touch gives no rotation. On
        /// an 800 px wide screen it is 400 * 0.2 = 80 px.
        /// </summary>
        [SerializeField] private float percentDeadZone = 0.2f;
        [SerializeField] private float slideFactor = 0.1f;
        [SerializeField] private float twistFactor = 1.0f;
        [SerializeField] private float pinchFactor = 25.0f;

        private bool onFingerTapOnGui = false;
        /// <summary>
        /// Compared with Time.frameCount so a tap counts only in the frame it was reported. It
        /// holds -1 until the first tap.
        /// </summary>
        private int onFingerTapFrame = -1;

        private List<LeanFinger> fingers = new List<LeanFinger>();
        private LeanTouchManager leanTouchManager;

        /// <summary>
        /// Two touches must last 0.05 s before they count as a hold. A start time of -1 means no
        /// two-finger contact is being timed.
        /// </summary>
        private float twoFingersTouchBuffer = 0.05f;
        private float twoFingersTouchStartAt = -1.0f;

        private bool twoFingersTouch = false;

        public void Awake()
        {
            // After the singleton setup, this caches the LeanTouchManager instance and subscribes
            // to the tap event.
            base.Awake();
            leanTouchManager = LeanTouchManager.Instance;
            LeanTouch.OnFingerTap += OnFingerTap;
        }

        public void Update()
        {
            // The gesture methods count this list, so one finger rotates around the planet and two
            // fingers twist or zoom.
            fingers = LeanTouch.GetFingers(false, 0, null);

            if (Input.touchCount == 2)
            {
                // The first two-touch frame only records the start time and returns.
                if (twoFingersTouchStartAt == -1.0f)
                {
                    twoFingersTouchStartAt = Time.time;
                    return;
                }

                // A start at 3.00 s sets the flag in the first frame where Time.time reaches 3.05.
                if (twoFingersTouchStartAt + twoFingersTouchBuffer <= Time.time)
                {
                    twoFingersTouch = true;
                }

            }
            else
            {
                // Any other touch count resets the timer and the flag.
                twoFingersTouchStartAt = -1.0f;
                twoFingersTouch = false;
            }
        }

        private bool TouchScreen()
        {
            // Exactly one touch that is still down (not ended or cancelled) and not over a UI
            // element.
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
            // Needs exactly one finger in this frame's list and a tap reported this frame that did
            // not start over GUI.
            return fingers.Count == 1 && onFingerTapFrame == Time.frameCount && !onFingerTapOnGui;
        }

        public override float CharacterRotation()
        {
            if(TouchScreen())
            {
                Vector2 position = Input.GetTouch(0).position;

                // Example on an 800 px wide screen with a tolerance of 80: a touch at x=100 gives
                // distFromCenter -300. If it passes the dead zone test, it returns -1.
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

            return 0.0f;
        }

        public override bool CharacterPower()
        {
            // Power needs the timed hold with one touch on each side of the centre, both outside
            // the dead zone. A touch exactly on the centre line fails.
            if (twoFingersTouch)
            {
                Vector2 positionA = Input.GetTouch(0).position;
                Vector2 positionB = Input.GetTouch(1).position;

                float distFromCenterA = positionA.x - Screen.width / 2.0f;
                float distFromCenterB = positionB.x - Screen.width / 2.0f;

                // The tolerance is already passed through Sqr, matching the Sqr of each distance
                // it is compared with.
                float toleranceDeadZone = (Screen.width / 2.0f * percentDeadZone).Sqr();

                if (distFromCenterA.Sqr() > toleranceDeadZone
                    && distFromCenterB.Sqr() > toleranceDeadZone)
                {
                    if ((distFromCenterA > 0.0f && distFromCenterB < 0.0f) || (distFromCenterA < 0.0f && distFromCenterB > 0.0f))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public override Vector2 RotateAroundPlanet()
        {
            if(fingers.Count == 1)
            {
                // The drag delta is negated and scaled. For example, a delta of (0, 30) with
                // slideFactor 0.1 gives (0, -3).
                return -LeanGesture.GetScaledDelta(fingers) * slideFactor;
            }

            return Vector2.zero;
        }

        public override float RotateAxePlanet()
        {
            if(fingers.Count == 2)
            {
                // The same two fingers also feed ZoomAroundPlanet, so a twist and a pinch can
                // register in the same frame.
                return -LeanGesture.GetTwistDegrees(fingers) * twistFactor;
            }
            return 0.0f;
        }

        public override float ZoomAroundPlanet()
        {
            if(fingers.Count == 2)
            {
                // A pinch ratio of 1.04 gives (1 - 1.04) * 25 = -1, and a ratio of 1 gives 0.
                return (1.0f - LeanGesture.GetPinchRatio(fingers, 0.0f)) * pinchFactor;
            }

            return 0.0f;
        }

        public override bool ClickEgg()
        {
            // Unlike StartGame, this accepts taps that started over GUI and any finger count.
            return onFingerTapFrame == Time.frameCount;
        }

        public override bool ButtonBack()
        {
            return Input.GetKeyDown(KeyCode.Escape);
        }
    }
}
