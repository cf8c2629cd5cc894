/*
 * Runs the gift-opening screen. Start places a copy of the gift food under giftTransform and shows
 * the current universe's cosmetic icon and title. ButtonContinue first tries to open the gift. If
 * a video ad is ready, it shows the ad and opens the gift only when the ad is watched to the end.
 * With no ad ready, it opens the gift directly. Once the gift is open, Continue leaves the same
 * way ButtonBack does: a stack unloads this menu, then loads Death, ScoreGame and ScoreCore, and
 * completes the click when all three are loaded. GiftOpened plays both "Open" animations and
 * unlocks the universe's cosmetic.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

using MovementEffects;

using MenuBuilders;
using Cores;
using Cores.Datas;
using DesignPatterns;

using Foods;

using Stacks;
using Stacks.Tasks;

using Utils;

namespace Menus
{
    /// <summary>
    /// Gift opening on level ended where you can win a new cosmetic.
    /// </summary>
    public class OpenGift : Menu
    {
        [SerializeField]    private Transform			giftTransform;
        [SerializeField]    private SpriteRenderer		giftSpriteRenderer;
        [SerializeField]    private Text				titleText;

        private Food								gift;

        /// <summary>
        /// Decides whether Continue tries to open the gift or leaves the screen.
        /// </summary>
        private bool								giftOpened;
        /// <summary>
        /// Click callback held while the ad plays. VideoResultCallback calls it after any result.
        /// </summary>
        private Action								videoResultCallback;

        /// <summary>
        /// Animator on the gift copy made in Start. GiftOpened needs Start to have run first.
        /// </summary>
        private Animator							animatorGift;

        public void Start()
        {
            // The copy is parented with worldPositionStays false, so it keeps its local layout
            // under giftTransform.
            gift									= GameObject.Instantiate(SingleMonoBehavior<Foods.Manager>.Instance.Gift);
            gift.transform.SetParent(giftTransform, false);
            gift.Gifted();

            animatorGift							= gift.GetComponent<Animator>();

            Universes.Data universeData				= Core.Instance.CurrentUniverse.UniversData;
            giftSpriteRenderer.sprite				= universeData.IconCosmetic;
            titleText.text							= universeData.TitleCosmetic;

            return;
        }

        public void Update()
        {
            return;
        }

        /// <summary>
        /// Leaves without opening the gift, using the same unload-then-load stack as Continue once
        /// the gift is open.
        /// </summary>
        public void ButtonBack()
        {
            EventSystemManager.Click((_callback) =>
            {
                Stack stack							= new Stack();

                stack.AddTask(new Task.Method(() =>
                {
                    manager.Unloader<OpenGift>().UnloadedDeleguate(stack.EndTask).Unload();
                }), true);
                // The second task waits for three EndTask calls, one from each load.
                stack.AddTask(new Task.Method(() =>
                {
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

                stack.Ended							+= _callback;
                stack.Start();
            });

            return;
        }

        public void VideoResultCallback(ShowResult _showResult)
        {
            // A skipped or failed ad leaves the gift closed, but the click is still completed, so
            // the next Continue tries again.
            if (_showResult == ShowResult.Finished)
            {
                GiftOpened();
            }

            if (videoResultCallback != null)
            {
                videoResultCallback();
            }

            return;
        }

        public void GiftOpened()
        {
            giftOpened								= true;

            this.animator.SetTrigger("Open");
            animatorGift.SetTrigger("Open");

            // The cosmetic is unlocked in the current universe's data at the same time as the
            // animations play.
            Core.Instance.CurrentUniverse.UniversData.UnlockCosmetic();

            return;
        }
        
        public void ButtonContinue()
        {
            EventSystemManager.Click((_callback) =>
            {
                // If the gift isn't open
                if (!giftOpened)
                {
                    // Try to show the ads
                    if (Advertisement.IsReady(Cores.Datas.Data.VideoAdsPlacementId))
                    {
                        ShowOptions showOptions			= new ShowOptions();
                        // The click stays open until the ad reports its result.
                        videoResultCallback				= _callback;
                        showOptions.resultCallback		= VideoResultCallback;

                        Advertisement.Show(Cores.Datas.Data.VideoAdsPlacementId, showOptions);
                    }
                    // otherwise
                    else
                    {
                        // When no ad is ready, the click completes first and the gift then opens
                        // at no cost.
                        _callback();

                        GiftOpened();
                    }
                }
                // or else
                else
                {
                    Stack stack							= new Stack();

                    stack.AddTask(new Task.Method(() =>
                    {
                        manager.Unloader<OpenGift>().UnloadedDeleguate(stack.EndTask).Unload();
                    }), true);
                    stack.AddTask(new Task.Method(() =>
                    {
                        // Same three-load step as ButtonBack. The click completes when Death,
                        // ScoreGame and ScoreCore have all loaded.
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

                    stack.Ended							+= _callback;
                    stack.Start();
                }
                
                return;
            });
            
            return;
        }
    }
}
