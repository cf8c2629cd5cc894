/*
 * The concrete death-screen notifications. Each class has a static Available test, which the
 * manager checks before loading and most classes check again in UpdateNotification to unload
 * themselves once the condition no longer holds. Each button handler runs inside
 * Utils.EventSystemManager.Click and builds a Stacks.Stack of tasks. The gift kinds show the
 * FreeGift menu and credit points to Core and the cloud save, and the navigation kinds unload the
 * Death, ScoreGame and ScoreCore menus and load another menu. In every handler here, the tasks
 * added with true are the ones that call stack.EndTask, and EndTaskNeeded sets how many calls one
 * task expects. Gift handlers then try to load OpenEgg, because the added score may reach the
 * unlock threshold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DesignPatterns;
using Cores.Datas;
using Cores.Saves;

namespace Cores.DeathNotifications.Notifications
{
    /// <summary>
    /// Sends the player to a leaderboard connect menu or to the Top menu and closes the
    /// death-screen menus.
    /// </summary>
    public class ConnectToLeaderboard : NotificationType
    {
        public override string Title
        {
            get
            {
                // Loads the localized text asset and resolves it for the current language each
                // time Title is read.
                return Resources.Load<SmartLanguages.Data>("Languages/DeathNotificationsConnectToLeaderboard").GetInLanguage(Singleton<Cores.Settings.Manager>.Instance.Language);
            }
        }

        public override string Icon
        {
            get
            {
                return "Icon_Connect_Facebook";
            }
        }

        public override void ButtonNotification()
        {
            Utils.EventSystemManager.Click((_callback) =>
            {
                Stacks.Stack stack = new Stacks.Stack();
                // The flag is saved as soon as the click runs, before the stack starts any menu
                // change.
                Cores.Saves.User.SetTryConnectLeaderboard(true);
                stack.AddTask(new Stacks.Tasks.Task.Method(() =>
                {
                    // Four EndTask calls are expected: one menu load and three unloads.
                    stack.EndTaskNeeded(4);
                    // Logged-out players get the connect menu and the others get Top; in both
                    // cases exactly one load counts toward the four EndTask calls.
                    if (Singleton<Cores.Socials.Manager>.Instance.UnLogged)
                    {
                        MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<Menus.FacebookConnect>().LoadedDeleguate(stack.EndTask).Load();
                    }
                    else
                    {
                        MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<Menus.Top>().LoadedDeleguate(stack.EndTask).Load();
                    }
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<Menus.Death>().UnloadedDeleguate(stack.EndTask).Unload();
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<Menus.ScoreGame>().UnloadedDeleguate(stack.EndTask).Unload();
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<Menus.ScoreCore>().UnloadedDeleguate(stack.EndTask).Unload();
                }), true);
                // The Click callback is attached to Ended, so it fires when the stack finishes.
                stack.Ended += _callback;
                stack.Start();
            }, 0.2f);
        }

        public static bool Available()
        {
            // Shown only in the default circumstance when this game's score is at least 60% of the
            // saved best for the current universe and mode: with a best of 500, a score of 300
            // qualifies and 299 does not.
            if (Singleton<Core>.Instance.OnCircumstanceDefault && Singleton<Game>.Instance.Score >= 0.6f * Cores.Saves.Universe.GetUniverseBestScore(Singleton<Core>.Instance.CurrentUniverse.UniversData.Number, Singleton<Game>.Instance.HardMode))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// One-time reward after the tutorial's first game.
    /// </summary>
    public class FirstGame : NotificationType
    {
        /// <summary>
        /// Fixed at Init from FirstGiftPoints, so the amount credited is the same one shown in the
        /// menu.
        /// </summary>
        public int scoreToAdd;

        public override string Title
        {
            get
            {
                return Resources.Load<SmartLanguages.Data>("Languages/DeathNotificationsFirstGame").GetInLanguage(Singleton<Cores.Settings.Manager>.Instance.Language);
            }
        }

        public override string Icon
        {
            get
            {
                return "Icon_Gift";
            }
        }

        public override void Init(Notification _notification)
        {
            base.Init(_notification);
            scoreToAdd = Cores.Datas.Data.FirstGiftPoints;
            // Forces the highlighted animator state and empties the Button's own highlighted
            // trigger, so the Button's transition does not set that trigger.
            notification.Animator.SetBool("Highlighted", true);
            notification.Button.animationTriggers.highlightedTrigger = string.Empty;
        }

        public override void UpdateNotification()
        {
            base.UpdateNotification();
            // After SetFirstGameDone(true) is saved, Available turns false and the next update
            // unloads this notification.
            if (Available() == false)
            {
                notification.Unload(1f);
            }
        }

        public override void ButtonNotification()
        {
            Utils.EventSystemManager.Click((_callback) =>
            {
                Stacks.Stack stack = new Stacks.Stack();
                // Points are credited and the flag saved before the reward menu opens; this task
                // is added with false and does not call EndTask.
                stack.AddTask(new Stacks.Tasks.Task.Method(() =>
                {
                    Singleton<Core>.Instance.AddScore(scoreToAdd, 2.5f);
                    Singleton<Cores.Saves.Clouds.Manager>.Instance.IncrementPointOther(scoreToAdd);
                    User.SetFirstGameDone(true);
                    Singleton<Manager>.Instance.UpdateNotifications();
                }), false);
                stack.AddTask(new Stacks.Tasks.Task.Method(() =>
                {
                    // The menu's end callback holds the only EndTask for this task, so the stack
                    // finishes when the menu calls that callback.
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<Menus.FreeGift>().LoadDataDeleguate((_menuFreeGift) =>
                    {
                        _menuFreeGift.SetGiftValue(scoreToAdd);
                        _menuFreeGift.SetEnd(() =>
                        {
                            stack.EndTask();
                        });
                    }).Load();
                }), true);
                stack.Ended += () =>
                {
                    // The added score may now reach PointsToUnlockUniverse, so OpenEgg is tried;
                    // it still has to pass the cap of three and its own Available check.
                    Singleton<Manager>.Instance.LoadNotification(NotificationType.Types.OpenEgg);
                    _callback.Invoke();
                };
                stack.Start();
            }, 0.2f);
        }

        public static bool Available()
        {
            // Only in the tutorial circumstance, after the tutorial is done and before the
            // first-game gift has been claimed.
            if (Singleton<Core>.Instance.OnCircumstanceTutorial && Menus.TutorialGame.TutorialDone && !User.GetFirstGameDone())
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Reward earned by accumulated playing time, following the schedule in Cores.Datas.FreeGift.
    /// </summary>
    public class FreeGift : NotificationType
    {
        public int scoreToAdd;

        public override string Title
        {
            get
            {
                return Resources.Load<SmartLanguages.Data>("Languages/DeathNotificationsFreeGift").GetInLanguage(Singleton<Cores.Settings.Manager>.Instance.Language);
            }
        }

        public override string Icon
        {
            get
            {
                return "Icon_Gift";
            }
        }

        public override void Init(Notification _notification)
        {
            base.Init(_notification);
            // The last claim time is rounded up before the lookup: 239.2 becomes 240, whose next
            // entry is 480, worth 200 points.
            scoreToAdd = Cores.Datas.FreeGift.NextFreeGift(Mathf.CeilToInt(User.GetLastFreeGiftTime())).Point;
        }

        public override void UpdateNotification()
        {
            base.UpdateNotification();
            if (Available() == false)
            {
                notification.Unload(1f);
            }
        }

        public override void ButtonNotification()
        {
            Utils.EventSystemManager.Click((_callback) =>
            {
                Stacks.Stack stack = new Stacks.Stack();
                stack.AddTask(new Stacks.Tasks.Task.Method(() =>
                {
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<Menus.FreeGift>().LoadDataDeleguate((_menuFreeGift) =>
                    {
                        _menuFreeGift.SetGiftValue(scoreToAdd);
                        // Crediting, saving the claim time and EndTask all wait for the menu's end
                        // callback, unlike FirstGame, which credits before the menu opens.
                        _menuFreeGift.SetEnd(() =>
                        {
                            Singleton<Core>.Instance.AddScore(scoreToAdd, 0.5f);
                            Singleton<Cores.Saves.Clouds.Manager>.Instance.IncrementPointAddFree(scoreToAdd);
                            // Saving the current playing time moves the schedule forward:
                            // Available and Init then look for the first threshold past this time.
                            User.SetLastFreeGiftTime(User.GetPlayingTime());
                            Singleton<Manager>.Instance.UpdateNotifications();
                            stack.EndTask();
                        });
                    }).Load();
                }), true);
                // The 0.25f wait is queued after the menu task, so it comes before Ended fires.
                stack.AddWait(0.25f);
                stack.Ended += () =>
                {
                    Singleton<Manager>.Instance.LoadNotification(NotificationType.Types.OpenEgg);
                    _callback.Invoke();
                };
                stack.Start();
            }, 0.2f);
        }

        public static bool Available()
        {
            // The sentinel's Time of -60 fails timeNextGift > 0, so the notification never shows
            // once the schedule has run out.
            int timeNextGift = Cores.Datas.FreeGift.NextFreeGift(Mathf.CeilToInt(User.GetLastFreeGiftTime())).Time;
            // With a last claim of 0, the next threshold is 60, so the notification appears once
            // playing time reaches 60.
            if (Singleton<Core>.Instance.OnCircumstanceDefault && timeNextGift > 0 && User.GetPlayingTime() >= timeNextGift)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Shows how many points remain before an egg can be opened; it has no button.
    /// </summary>
    public class NextEgg : NotificationType
    {
        /// <summary>
        /// Points still missing to reach PointsToUnlockUniverse, positive whenever Available holds
        /// because Available requires the score to be below that value.
        /// </summary>
        public int scoreToNext;

        public override string Title
        {
            get
            {
                // The count and a trailing character are appended to the localized text each time
                // Title is read.
                return Resources.Load<SmartLanguages.Data>("Languages/DeathNotificationsNextEgg").GetInLanguage(Singleton<Cores.Settings.Manager>.Instance.Language) + " " + scoreToNext + "Ā";
            }
        }

        public override bool Button
        {
            get
            {
                return false;
            }
        }

        public override void Init(Notification _notification)
        {
            base.Init(_notification);
            scoreToNext = Cores.Datas.Data.PointsToUnlockUniverse - Singleton<Core>.Instance.Score;
        }

        public override void UpdateNotification()
        {
            base.UpdateNotification();
            if (Available() == false)
            {
                notification.Unload(1f);
            }
            else
            {
                scoreToNext = Cores.Datas.Data.PointsToUnlockUniverse - Singleton<Core>.Instance.Score;
                // Init's count goes out of date as the score changes, so the count is recomputed
                // and the title text is rewritten on every update.
                notification.TitleText.text = Title;
            }
        }

        public static bool Available()
        {
            Core main = Singleton<Core>.Instance;
            // The score test is the opposite of OpenEgg's: below the threshold this shows, at or
            // above it OpenEgg can; both need at least one locked universe, and unlike OpenEgg
            // this does not check OnCircumstanceDefault.
            if (main.Score < Cores.Datas.Data.PointsToUnlockUniverse && main.UniverseList.ListLocked.Count > 0)
            {
                return true;
            }
            return false;
        }
    }

    public class OpenEgg : NotificationType
    {
        public override string Title
        {
            get
            {
                return Resources.Load<SmartLanguages.Data>("Languages/DeathNotificationsOpenEgg").GetInLanguage(Singleton<Cores.Settings.Manager>.Instance.Language);
            }
        }

        public override string Icon
        {
            get
            {
                return "Icon_Egg";
            }
        }

        public override void UpdateNotification()
        {
            base.UpdateNotification();
            if (Available() == false)
            {
                notification.Unload(1f);
            }
        }

        public override void ButtonNotification()
        {
            Utils.EventSystemManager.Click((_callback) =>
            {
                Stacks.Stack stack = new Stacks.Stack();
                stack.AddTask(new Stacks.Tasks.Task.Method(() =>
                {
                    // Three EndTask calls, one for each unloaded menu, complete this task.
                    stack.EndTaskNeeded(3);
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<Menus.Death>().UnloadedDeleguate(stack.EndTask).Unload();
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<Menus.ScoreGame>().UnloadedDeleguate(stack.EndTask).Unload();
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<Menus.ScoreCore>().UnloadedDeleguate(stack.EndTask).Unload();
                }), true);
                stack.AddTask(new Stacks.Tasks.Task.Method(() =>
                {
                    // The second task loads the OpenEgg menu after the first task's three
                    // death-screen menus have been unloaded.
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<Menus.OpenEgg>().LoadedDeleguate(stack.EndTask).Load();
                }), true);
                stack.Ended += _callback;
                stack.Start();
            }, 0.2f);
        }

        public static bool Available()
        {
            Core main = Singleton<Core>.Instance;
            // Needs the default circumstance, a score at or above PointsToUnlockUniverse and at
            // least one locked universe.
            if (main.OnCircumstanceDefault && main.Score >= Cores.Datas.Data.PointsToUnlockUniverse && main.UniverseList.ListLocked.Count > 0)
            {
                return true;
            }
            return false;
        }
    }

    public class OpenGift : NotificationType
    {
        public override string Title
        {
            get
            {
                return Resources.Load<SmartLanguages.Data>("Languages/DeathNotificationsOpenGift").GetInLanguage(Singleton<Cores.Settings.Manager>.Instance.Language);
            }
        }

        public override string Icon
        {
            get
            {
                return "Icon_Gift";
            }
        }

        public override void UpdateNotification()
        {
            base.UpdateNotification();
            if (Available() == false)
            {
                notification.Unload(1f);
            }
        }

        public override void ButtonNotification()
        {
            Utils.EventSystemManager.Click((_callback) =>
            {
                Stacks.Stack stack = new Stacks.Stack();
                stack.AddTask(new Stacks.Tasks.Task.Method(() =>
                {
                    stack.EndTaskNeeded(3);
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<Menus.Death>().UnloadedDeleguate(stack.EndTask).Unload();
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<Menus.ScoreGame>().UnloadedDeleguate(stack.EndTask).Unload();
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<Menus.ScoreCore>().UnloadedDeleguate(stack.EndTask).Unload();
                }), true);
                stack.AddTask(new Stacks.Tasks.Task.Method(() =>
                {
                    // Follows the same unload-then-load sequence as OpenEgg, but loads the
                    // OpenGift menu.
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<Menus.OpenGift>().LoadedDeleguate(stack.EndTask).Load();
                }), true);
                stack.Ended += _callback;
                stack.Start();
            }, 0.2f);
        }

        public static bool Available()
        {
            Core main = Singleton<Core>.Instance;
            // Shown when the current universe's cosmetic is still locked and the player's
            // GiftEated flag is true.
            if (main.OnCircumstanceDefault && main.CurrentUniverse.UniversData.CosmeticUnlocked == false && SingleMonoBehavior<Players.Player>.Instance.GiftEated)
            {
                return true;
            }
            return false;
        }
    }

    public class RateGift : NotificationType
    {
        /// <summary>
        /// Fixed at Init from RateGiftPoints.
        /// </summary>
        public int scoreToAdd;

        public override string Title
        {
            get
            {
                return Resources.Load<SmartLanguages.Data>("Languages/DeathNotificationsRate").GetInLanguage(Singleton<Cores.Settings.Manager>.Instance.Language);
            }
        }

        public override string Icon
        {
            get
            {
                return "Icon_Rate";
            }
        }

        public override void Init(Notification _notification)
        {
            base.Init(_notification);
            scoreToAdd = Cores.Datas.Data.RateGiftPoints;
        }

        public override void UpdateNotification()
        {
            base.UpdateNotification();
            if (Available() == false)
            {
                notification.Unload(1f);
            }
        }

        public override void ButtonNotification()
        {
            Utils.EventSystemManager.Click((_callback) =>
            {
                Stacks.Stack stack = new Stacks.Stack();
                stack.AddTask(new Stacks.Tasks.Task.Method(() =>
                {
                    // Opens the store page, then loads the thank-you reward menu in the same task.
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.snakegame");
                    MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<Menus.FreeGift>().LoadDataDeleguate((_menuFreeGift) =>
                    {
                        // The Click callback runs as soon as the menu data is being set up, not
                        // when the stack ends; Ended here only tries OpenEgg.
                        _callback.Invoke();
                        _menuFreeGift.SetGiftValue(scoreToAdd);
                        _menuFreeGift.SetThankYou();
                        _menuFreeGift.SetEnd(() =>
                        {
                            Singleton<Core>.Instance.AddScore(scoreToAdd, 0.5f);
                            Singleton<Cores.Saves.Clouds.Manager>.Instance.IncrementPointOther(scoreToAdd);
                            // Saving the rate flag makes Available false, so the
                            // UpdateNotifications that follows unloads this notification.
                            User.SetRateGameDone(true);
                            Singleton<Manager>.Instance.UpdateNotifications();
                            stack.EndTask();
                        });
                    }).Load();
                }), true);
                stack.AddWait(0.25f);
                stack.Ended += () =>
                {
                    Singleton<Manager>.Instance.LoadNotification(NotificationType.Types.OpenEgg);
                };
                stack.Start();
            }, 0.2f);
        }

        public static bool Available()
        {
            // Shown in the default circumstance once playing time reaches RateGiftTime, until the
            // rate flag is saved.
            if (Singleton<Core>.Instance.OnCircumstanceDefault && User.GetRateGameDone() == false && User.GetPlayingTime() >= Cores.Datas.Data.RateGiftTime)
            {
                return true;
            }
            return false;
        }
    } 
}
