using UnityEngine;
using DesignPatterns;
using Stacks;
using SavedUniverse = Cores.Saves.Universe;

namespace Universes
{
	/// <summary>
	/// One universe: its texts and art, its store product, and the prefab of its content that
	/// Load puts in the scene. Its unlock and cosmetic state is saved through Cores.Saves.Universe,
	/// keyed by Number.
	/// </summary>
	public class Data : ScriptableObject
	{
		public enum Force
		{
			Default,
			Unlock,
			Lock
		}

		[SerializeField] private int number;
		[SerializeField] private string title;
		[SerializeField] private Sprite icon;
		[SerializeField] private string titleCosmetic;
		[SerializeField] private Sprite iconCosmetic;
		[SerializeField] private bool purchasable;
		[SerializeField] private string productId;
		[SerializeField] private GameObject infoPrefab;
		[SerializeField] private Material giftEggMaterial;
		[SerializeField] private string achievementGooglePlayID;
		// The universe's content: a prefab holding a Universe component.
		[SerializeField] private GameObject prefab;

		private GameObject content;

		public int Number { get { return number; } }
		public string Title { get { return title; } }
		public Sprite Icon { get { return icon; } }
		public string TitleCosmetic { get { return titleCosmetic; } }
		public Sprite IconCosmetic { get { return iconCosmetic; } }
		public bool Purchasable { get { return purchasable; } }
		public string ProductId { get { return productId; } }
		public GameObject InfoPrefab { get { return infoPrefab; } }
		public Material GiftEggMaterial { get { return giftEggMaterial; } }
		public string AchievementGooglePlayID { get { return achievementGooglePlayID; } }

		public bool Unlocked { get { return SavedUniverse.GetUniverseUnlocked(number); } }
		public bool CosmeticUnlocked { get { return SavedUniverse.GetUniverseCosmeticUnlocked(number); } }
		public bool CosmeticActivated { get { return SavedUniverse.GetUniverseCosmeticActivated(number); } }

		public void Unlock()
		{
			SavedUniverse.SetUniverseUnlocked(number, true);
		}

		public void UnlockCosmetic()
		{
			SavedUniverse.SetUniverseCosmeticUnlocked(number, true);
		}

		public void SwitchCosmeticActivated()
		{
			SavedUniverse.SetUniverseCosmeticActivated(number, !CosmeticActivated);
		}

		/// <summary>
		/// Applies a forced state to the saved flags; Default leaves them as saved. A locked
		/// cosmetic is also deactivated.
		/// </summary>
		internal void Initialize(Force _universe, Force _cosmetic)
		{
			if (_universe != Force.Default)
			{
				SavedUniverse.SetUniverseUnlocked(number, _universe == Force.Unlock);
			}
			if (_cosmetic != Force.Default)
			{
				SavedUniverse.SetUniverseCosmeticUnlocked(number, _cosmetic == Force.Unlock);
				if (_cosmetic == Force.Lock)
				{
					SavedUniverse.SetUniverseCosmeticActivated(number, false);
				}
			}
		}

		/// <summary>
		/// Puts the content in the scene. Its Universe tells the Core once the player and the food
		/// have loaded, which ends the Core's load task.
		/// </summary>
		public void Load(Stack _stack)
		{
			content = Instantiate(prefab);
			content.GetComponentInChildren<Universe>().Initialize(this);
		}

		/// <summary>
		/// Removes the content at once, as an unloaded scene is gone before the next one loads,
		/// tells the Core, then ends the stack's task.
		/// </summary>
		public void Unload(Stack _stack)
		{
			if (content != null)
			{
				DestroyImmediate(content);
				content = null;
			}
			Singleton<Cores.Core>.Instance.UniverseUnloaded();
			_stack.EndTask();
		}
	}
}
