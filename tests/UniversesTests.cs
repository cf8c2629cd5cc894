/*
 * Tests UniverseList on its own, loaded from Resources after Engine.Reset with a fresh data path.
 * It covers default initialization keeping saved unlocks, forced lock and unlock applying to every
 * universe and cosmetic, and searches by name and by product. Before the second Initialize,
 * DataPath is assigned its own value again, and after that Desert shows as unlocked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Universes;
using Xunit;

namespace Tests
{
	public class UniversesTests
	{
		static UniverseList FreshList()
		{
			Engine.Reset();
			Engine.DataPath = HostRun.NewDataDir();
			return Resources.Load<UniverseList>("Universes/UniverseList");
		}

		static string[] Names(System.Collections.Generic.List<Data> _list)
		{
			return _list.Select(d => d.name).ToArray();
		}

		[Fact]
		public void DefaultKeepsTheSavesAndUnlocksTheFirst()
		{
			UniverseList list = FreshList();
			list.Initialize(Data.Force.Default, Data.Force.Default);
			// On fresh data Garden alone is unlocked and Desert alone is unlockable.
			Assert.Equal(new[] { "Garden" }, Names(list.ListUnlocked));
			Assert.Equal(new[] { "Desert", "Ice" }, Names(list.ListLocked));
			Assert.Equal(new[] { "Desert" }, Names(list.ListUnlockable));

			// After Desert's unlock, initializing again lists it second among the unlocked, and
			// its number on the list is 1.
			list.SearchByName("Desert").Unlock();
			Engine.DataPath = Engine.DataPath;
			list.Initialize(Data.Force.Default, Data.Force.Default);
			Assert.Equal(new[] { "Garden", "Desert" }, Names(list.ListUnlocked));
			Assert.Equal(1, list.UniverseNumberOnList(list.SearchByName("Desert")));
		}

		[Fact]
		public void ForcesApplyToEveryUniverseAndCosmetic()
		{
			UniverseList list = FreshList();
			list.Initialize(Data.Force.Unlock, Data.Force.Unlock);
			Assert.Empty(list.ListLocked);
			Assert.All(list.List, d => Assert.True(d.CosmeticUnlocked));

			// Ice's cosmetic is switched on before the forced lock, which clears both the unlocked
			// and the activated flags on every universe.
			list.SearchByName("Ice").SwitchCosmeticActivated();
			list.Initialize(Data.Force.Lock, Data.Force.Lock);
			Assert.Equal(new[] { "Garden" }, Names(list.ListUnlocked));
			Assert.All(list.List, d => Assert.False(d.CosmeticUnlocked || d.CosmeticActivated));
		}

		[Fact]
		public void SearchesFindByNameAndByPurchasableProduct()
		{
			UniverseList list = FreshList();
			// Unknown names and products give null, and universe_002 finds no purchasable
			// universe.
			Assert.Null(list.SearchByName("Nowhere"));
			Assert.Equal("Ice", list.SearchByProduct(new ProductDefinition("universe_003", ProductType.NonConsumable)).name);
			Assert.Null(list.SearchByProduct(new ProductDefinition("universe_002", ProductType.NonConsumable)));
		}
	}
}
