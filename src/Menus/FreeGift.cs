/*
 * Plays a gift reveal, then unloads the menu and runs the waiting callbacks. Start waits one
 * frame, so SetThankYou, SetGiftValue and SetEnd take effect if they are called right after the
 * menu is created. Without SetThankYou, PointAnimation runs at once. With it, the animator holds a
 * "ThankYou" state until ButtonThankYouContinue starts PointAnimation after thankYouAnimationTime.
 * PointAnimation unloads the menu and, once it is unloaded, calls the held thank-you click
 * callback and then the end callback.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using MovementEffects;

using MenuBuilders;
using DesignPatterns;
using Cores;
using Cores.Settings;
using Cores.Saves;
using Utils;

namespace Menus
{
    /// <summary>
    /// Show if a universe finished with a new gift .
    /// </summary>
    public class FreeGift : Menu
    {
        /// <summary>
        /// Full gift animation length in seconds. Unloading starts unloadingTime earlier: with 3.0
        /// here and an unloadingTime of 0.5, Unload is called after 2.5 seconds.
        /// </summary>
        [SerializeField]    private float				giftAnimationTime;
        [SerializeField]    private Text				giftText;
        [SerializeField]    private GameObject			audioGameObject;

        /// <summary>
        /// Set through SetEnd and called last, after the menu has unloaded.
        /// </summary>
        private Action										endCallback;
        private bool										thankYou;
        [SerializeField]    private float				thankYouAnimationTime;
        /// <summary>
        /// Click callback taken from ButtonThankYouContinue. It is held until the unload finishes,
        /// so the click completes only when this menu is gone.
        /// </summary>
        private Action										thankYouCallback;

        public void Awake()
        {
            base.Awake();

            // The audio object stays inactive when sound is turned off in the settings.
            audioGameObject.SetActive(Cores.Settings.Manager.Instance.SoundEnabled);
        }
        public void Start()
        {
            Timing.RunCoroutine(StartWaitOneFrame());

            return;
        }

        public IEnumerator<float> StartWaitOneFrame()
        {
            // The one-frame wait lets a caller set thankYou after loading and before the branch
            // below reads it.
            yield return Timing.WaitForOneFrame;

            if (!thankYou)
            {
                Timing.RunCoroutine(PointAnimation());
            }
            else
            {
                this.animator.SetBool("ThankYou", true);
            }

            yield break;
        }

        public void ButtonThankYouContinue()
        {
            EventSystemManager.Click((Action _callback) =>
            {
                this.animator.SetBool("ThankYou", false);

                Timing.RunCoroutine(PointAnimation(thankYouAnimationTime));

                this.thankYouCallback = _callback;

                return;
            },
            0.2f);

            return;
        }

        public IEnumerator<float> PointAnimation(float _waitAtStart = 0.0f)
        {
            if (_waitAtStart > 0.0f)
            {
                yield return Timing.WaitForSeconds(_waitAtStart);
            }

            this.animator.SetTrigger("ShowGift");

            // Unload is started unloadingTime before the gift animation's full length, counted
            // from the "ShowGift" trigger.
            yield return Timing.WaitForSeconds(giftAnimationTime - unloadingTime);

            this.manager.Unloader<FreeGift>().UnloadedDeleguate(() =>
            {
                // This callback is null unless the thank-you path ran, so both callbacks are
                // checked separately.
                if (this.thankYouCallback != null)
                {
                    this.thankYouCallback();
                }
                if (this.endCallback != null)
                {
                    this.endCallback();
                }

                return;
            }).Unload();

            yield break;
        }

        public void SetThankYou()
        {
            this.thankYou = true;

            return;
        }
        public void SetGiftValue(int _value)
        {
            this.giftText.text = _value + "Ā";

            return;
        }
        public void SetEnd(Action _callback)
        {
            this.endCallback = _callback;

            return;
        }
    }
}
