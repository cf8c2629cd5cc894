using System.Linq;
using System.Reflection;
using Cores;
using DeathColliders;
using Host;
using Planets.Props;
using UnityEngine;
using Xunit;

namespace Tests
{
	// The props universe (Desert) in this process, through the host's own start and frames.
	public class PropsTests
	{
		// The game on saved values that open the Desert, as the host starts it, up to its Home menu.
		static void Start(params (string key, object value)[] _prefs)
		{
			string data = HostRun.NewDataDir();
			HostRun.SetPrefs(data, new (string, object)[] { ("TutorialMoveDone", 1), ("SettingsLoadGraphicsDetection", 0), ("Universe002Unlocked", 1), ("LastUniverseName", "Desert") }.Concat(_prefs).ToArray());
			// Engine.Reset drops the last run's objects without OnDestroy: empty the props' registries as their OnDestroy would.
			foreach (System.Type type in new[] { typeof(Spiderweb), typeof(FallingBox), typeof(Planets.Environments.Decor), typeof(Players.Cosmetics.Cosmetic) })
			{
				((System.Collections.IList)type.GetFields(BindingFlags.NonPublic | BindingFlags.Static).Single(f => f.FieldType.IsGenericType).GetValue(null)).Clear();
			}
			HostRun.StartInProcess(data);
			GameHost.Frames(5f);
		}

		// An object of the loaded universe, shown or hidden.
		static GameObject Find(string _name)
		{
			return Universes.Universe.Instance.GetComponentsInChildren<Transform>(true).First(t => t.name == _name).gameObject;
		}

		[Fact]
		public void ASpiderwebTurnedOnInTheRoundKillsTheSnakeWithItsFx()
		{
			Start();
			// The web on the snake's way starts off (percentActivateAtStart 0): only its turning on lets the snake die.
			GameObject web = Find("WebPathCollider");

			GameHost.Execute("tap");
			for (int i = 0; i < 30 && !Game.Instance.OnStateDeath; i++)
			{
				GameHost.Frames(1f);
			}
			Assert.True(Game.Instance.OnStateDeath);
			Assert.True(web.activeSelf);
			Assert.Same(Players.Player.Instance, web.GetComponent<DeathCollider>().Snake);
			Assert.True(Find("DesertWebFx(Clone)").activeSelf);
		}

		[Fact]
		public void AFallingBoxFallsThenLands()
		{
			Start();
			GameHost.Execute("tap");
			GameObject[] boxes = { Find("BoxEast"), Find("BoxWest") };
			for (int i = 0; i < 300 && !boxes.Any(b => b.activeSelf); i++)
			{
				GameHost.Frames(1f / 60f);
			}
			GameObject box = boxes.First(b => b.activeSelf);
			Assert.True(box.transform.localPosition.y >= 8f);
			Assert.False(box.GetComponent<Animator>().GetBool("Ground"));

			GameHost.Frames(4.5f);
			Assert.True(box.transform.localPosition.y <= 0f);
			Assert.True(box.GetComponent<Animator>().GetBool("Ground"));
			Assert.True(Find(box.name + "Fx").activeSelf);
		}

		[Fact]
		public void TheDecorToggleHidesAndShowsTheDecor()
		{
			Start();
			Assert.Null(GameHost.Execute("click Home ButtonSettings"));
			GameHost.Frames(2f);

			Assert.Null(GameHost.Execute("click Settings decorToggle"));
			Assert.False(Find("Cactus").activeSelf || Find("Dune").activeSelf);
			Assert.Null(GameHost.Execute("click Settings decorToggle"));
			Assert.True(Find("Cactus").activeSelf && Find("Dune").activeSelf);
		}

		[Fact]
		public void TheHatCosmeticsFollowTheUniverseCosmeticFlag()
		{
			Start(("Universe002CosmeticUnlocked", 1), ("Universe002CosmeticActivated", 1));
			GameObject hat = Find("Hat");
			ParticleSystem sparkles = Find("HatSparkles").GetComponent<ParticleSystem>();
			Assert.True(hat.activeSelf);
			Assert.Equal(new Color(1f, 0.8f, 0f, 1f), sparkles.main.startColor.color);

			Assert.Null(GameHost.Execute("click Home ButtonSwitch"));
			GameHost.Frames(2f);
			Assert.Null(GameHost.Execute("click Switch ButtonSwitchHat"));
			Assert.False(hat.activeSelf);
			Assert.Equal(Color.white, sparkles.main.startColor.color);
		}
	}
}
