/*
 * Plays the game in this process on a fresh data folder and checks which death-screen cards are
 * offered and what pressing them does to score, universes and gift timers. Start writes the
 * caller's prefs, starts the host and runs frames up to Home; Round taps, lets the round end on
 * its own and collects every Notification sorted by name; Shown turns the active ones into their
 * types. Tests share static game state (User values, Manager.Instance, TutorialGame.TutorialDone),
 * so each Start begins with Engine.Reset inside StartInProcess, and HostRun's assembly attribute
 * runs the tests one at a time.
 */
using System.Collections.Generic;
using System.Linq;
using Cores;
using Cores.DeathNotifications;
using Cores.Saves;
using Host;
using UnityEngine;
using Xunit;
using Types = Cores.DeathNotifications.NotificationType.Types;

namespace Tests
{
	// The death screen's cards, with the game in this process through the host's own start and frames, to look at the
	// cards that the manager picks; a card is pressed through its Button as Unity's UI does.
	public class CardTests
	{
		// The game on fresh saved values, as the host starts it, up to its Home menu.
		static Core Start(params (string key, object value)[] _prefs)
		{
			// A new folder per start, so no saved value from an earlier test reaches this one.
			string data = HostRun.NewDataDir();
			// SetPrefs writes in order and a later key overwrites an earlier one, so the appended
			// SettingsLoadGraphicsDetection 0 wins even if a caller passes that key.
			HostRun.SetPrefs(data, _prefs.Append(("SettingsLoadGraphicsDetection", 0)).ToArray());
			Core core = HostRun.StartInProcess(data);
			// Without these frames the first tap of a test would arrive before the Home menu is
			// up.
			GameHost.Frames(3f);
			return core;
		}

		// A round that ends by itself, then the Death menu's cards in their order.
		static Notification[] Round()
		{
			// The round gets no input after this tap; 15f of frames is enough for it to end and
			// for the Death menu to open.
			GameHost.Execute("tap");
			GameHost.Frames(15f);
			Assert.NotNull(GameHost.Menu("Death"));
			// Sorting by name gives a fixed order, which the tests index into with First and
			// cards[2].
			return Object.FindObjectsOfType<Notification>().OrderBy(n => n.name).ToArray();
		}

		static Types[] Shown(IEnumerable<Notification> _cards)
		{
			// Checks activeSelf only, so a card switched on under a hidden parent still counts as
			// shown.
			return _cards.Where(n => n.gameObject.activeSelf).Select(n => n.NotificationTypeType).ToArray();
		}

		[Fact]
		public void EggFromItsCardUnlocksALockedUniverseAndTakesThePoints()
		{
			// CoreScore 1000 is exactly the OpenEgg price (see EggCardsSplit...), so the first
			// card is the egg; tests that leave out TutorialMoveDone get the tutorial's cards
			// instead.
			Core core = Start(("TutorialMoveDone", 1), ("CoreScore", 1000));
			Notification egg = Round().First();
			Assert.Equal(Types.OpenEgg, egg.NotificationTypeType);
			// Read after the round, so points includes whatever the round itself scored.
			int points = core.Score;

			egg.Button.onClick.Invoke();
			GameHost.Frames(3f);
			Assert.NotNull(GameHost.Menu("OpenEgg"));
			Assert.Null(GameHost.Menu("Death"));
			// Three taps, each with a frame, open the egg; the score then falls by the price, e.g.
			// points 1040 leaves 40.
			for (int i = 0; i < 3; i++)
			{
				GameHost.Execute("tap");
				GameHost.Frames(1f);
			}
			Assert.Equal(points - 1000, User.GetCoreScore());
			Universes.Data won = core.UniverseList.SearchByName(Universe.GetLastUniverseName(null));
			Assert.True(won.Unlocked);
			Assert.Single(core.UniverseList.ListLocked);

			// Execute gives null when the command went through, so Assert.Null checks that the
			// click landed.
			Assert.Null(GameHost.Execute("click OpenEgg ButtonContinue"));
			GameHost.Frames(3f);
			Assert.NotNull(GameHost.Menu("Death"));
			Assert.NotNull(GameHost.Menu("ScoreCore"));
		}

		[Fact]
		public void FreeGiftCardShowsItsPointsAddsThemAndFreesASlotForTheEgg()
		{
			// 750 stays below the egg price, and PlayingTime 100 is past the 60 at which FreeGift
			// opens.
			Core core = Start(("TutorialMoveDone", 1), ("CoreScore", 750), ("PlayingTime", 100f));
			Notification[] cards = Round();
			Assert.Equal(new[] { Types.UniverseInfo, Types.VideoAdsGift, Types.FreeGift }, Shown(cards));
			int points = core.Score;

			// Indexes the full sorted array, so it hits the third shown card only while no hidden
			// card sorts before it.
			cards[2].Button.onClick.Invoke();
			GameHost.Frames(1f);
			Assert.Contains("giftText: 250Ā", GameHost.Show("FreeGift"));
			GameHost.Frames(3f);
			Assert.Equal(points + 250, User.GetCoreScore());
			// The last gift time becomes the current playing time, so the next FreeGift waits
			// another 60 (as 798 to 801 show: last 60, open again at 120).
			Assert.Equal(User.GetPlayingTime(), User.GetLastFreeGiftTime());
			Assert.Null(GameHost.Menu("FreeGift"));
			Assert.False(NotificationType.Available(Types.FreeGift));
			Assert.Contains(Types.OpenEgg, Shown(Object.FindObjectsOfType<Notification>()));
		}

		[Fact]
		public void GiftEatenOpensTheCosmeticAfterTheVideo()
		{
			Core core = Start(("TutorialMoveDone", 1));
			GameHost.Execute("tap");
			// Sets the Player's private flag after the tap, as though the snake ate the gift in
			// this round, so the Death menu offers OpenGift.
			typeof(Players.Player).GetField("giftEated", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Players.Player.Instance, true);
			GameHost.Frames(15f);
			Notification gift = Object.FindObjectsOfType<Notification>().OrderBy(n => n.name).First();
			Assert.Equal(Types.OpenGift, gift.NotificationTypeType);

			gift.Button.onClick.Invoke();
			GameHost.Frames(3f);
			// The cosmetic is still locked after pressing the card; the first Continue unlocks it,
			// and the second closes the menu.
			Assert.False(core.CurrentUniverse.UniversData.CosmeticUnlocked);
			Assert.Null(GameHost.Execute("click OpenGift ButtonContinue"));
			Assert.True(Universe.GetUniverseCosmeticUnlocked(core.CurrentUniverse.UniversData.Number));
			GameHost.Frames(1f);
			Assert.Null(GameHost.Execute("click OpenGift ButtonContinue"));
			GameHost.Frames(3f);
			Assert.NotNull(GameHost.Menu("Death"));
			Assert.False(NotificationType.Available(Types.OpenGift));
		}

		[Fact]
		public void EggCardsSplitAtTheUnlockPriceWhileAUniverseIsLocked()
		{
			Core core = Start(("TutorialMoveDone", 1));
			// 999 and 1000 sit on either side of the egg price: below it NextEgg is offered, from
			// it OpenEgg, and once nothing is locked neither is.
			core.SetScore(999);
			Assert.False(NotificationType.Available(Types.OpenEgg));
			Assert.True(NotificationType.Available(Types.NextEgg));
			core.SetScore(1000);
			Assert.True(NotificationType.Available(Types.OpenEgg));
			Assert.False(NotificationType.Available(Types.NextEgg));
			foreach (Universes.Data data in core.UniverseList.ListLocked)
			{
				data.Unlock();
			}
			Assert.False(NotificationType.Available(Types.OpenEgg));
			core.SetScore(0);
			Assert.False(NotificationType.Available(Types.NextEgg));
		}

		[Fact]
		public void PlayedTimeGiftsOpenAtTheirTimes()
		{
			Start(("TutorialMoveDone", 1));
			// FreeGift opens at 60 and then 60 after the last one (60 to 120); a last gift time of
			// 18000 keeps it closed even at 99999.
			User.SetPlayingTime(59f);
			Assert.False(NotificationType.Available(Types.FreeGift));
			User.SetPlayingTime(60f);
			Assert.True(NotificationType.Available(Types.FreeGift));
			User.SetLastFreeGiftTime(60f);
			Assert.False(NotificationType.Available(Types.FreeGift));
			User.SetPlayingTime(120f);
			Assert.True(NotificationType.Available(Types.FreeGift));
			User.SetLastFreeGiftTime(18000f);
			User.SetPlayingTime(99999f);
			Assert.False(NotificationType.Available(Types.FreeGift));

			// RateGift opens at 600 and stays open until the game is rated.
			User.SetPlayingTime(599f);
			Assert.False(NotificationType.Available(Types.RateGift));
			User.SetPlayingTime(600f);
			Assert.True(NotificationType.Available(Types.RateGift));
			User.SetRateGameDone(true);
			Assert.False(NotificationType.Available(Types.RateGift));

			// VideoAdsGift reopens 20 after the last video gift: 600 gives 620.
			User.SetLastVideoGiftTime(600f);
			User.SetPlayingTime(619f);
			Assert.False(NotificationType.Available(Types.VideoAdsGift));
			User.SetPlayingTime(620f);
			Assert.True(NotificationType.Available(Types.VideoAdsGift));
		}

		[Fact]
		public void TutorialRoundOffersOnlyItsOwnCards()
		{
			Start(("CoreScore", 1000), ("PlayingTime", 700f));
			// A static that outlives this test; it is set back to true at the end so later tests
			// start with it true.
			Menus.TutorialGame.TutorialDone = true;
			Assert.True(NotificationType.Available(Types.Tuto));
			Assert.True(NotificationType.Available(Types.FirstGame));
			foreach (Types type in new[] { Types.OpenEgg, Types.UniverseInfo, Types.VideoAdsGift, Types.RateGift, Types.FreeGift, Types.SharePicture, Types.ConnectToLeaderboard })
			{
				Assert.False(NotificationType.Available(type), type.ToString());
			}
			User.SetFirstGameDone(true);
			Assert.False(NotificationType.Available(Types.FirstGame));
			Menus.TutorialGame.TutorialDone = false;
			User.SetFirstGameDone(false);
			Assert.False(NotificationType.Available(Types.FirstGame));
			Menus.TutorialGame.TutorialDone = true;
		}

		[Fact]
		public void ManagerShowsAtMostThreeInPriorityOrder()
		{
			Start(("TutorialMoveDone", 1), ("CoreScore", 1000), ("PlayingTime", 700f));
			List<Notification> cards = new List<Notification>();
			for (int i = 0; i < 4; i++)
			{
				// Four spare inactive cards built from prefab JSON, each with an Animator, a
				// Button and a Notification whose button refers to its own card.
				GameObject card = Object.Instantiate(Engine.LoadPrefabJson("{\"$type\":\"GameObject\",\"name\":\"Card" + i + "\",\"active\":false,\"components\":[{\"$type\":\"Animator\"},{\"$type\":\"Button\"},{\"$type\":\"Cores.DeathNotifications.Notification\",\"button\":\"#Card" + i + "\"}]}"));
				cards.Add(card.GetComponent<Notification>());
			}
			Manager manager = Manager.Instance;
			// A copy, so cards keeps all four in order whatever the manager does with its own
			// list.
			manager.LoadNotifications(new List<Notification>(cards));
			// At score 1000 and playing time 700, the three slots go to OpenEgg, UniverseInfo and
			// VideoAdsGift; RateGift, open since 600, finds no slot.
			Assert.Equal(new[] { Types.OpenEgg, Types.UniverseInfo, Types.VideoAdsGift }, Shown(cards));
			Assert.False(manager.LoadNotification(Types.RateGift));

			// Unloading the VideoAdsGift card frees a slot: loading OpenEgg again is refused,
			// RateGift lands on the fourth card, and VideoAdsGift no longer counts as loaded.
			cards[2].Unload();
			Assert.False(manager.LoadNotification(Types.OpenEgg));
			Assert.True(manager.LoadNotification(Types.RateGift));
			Assert.Equal(Types.RateGift, cards[3].NotificationTypeType);
			Assert.True(manager.NotificationLoaded(Types.RateGift));
			Assert.False(manager.NotificationLoaded(Types.VideoAdsGift));
		}
	}
}
