using UnityEngine;
using UnityEngine.UI;

namespace Uis.UniverseSelections
{
	/// <summary>
	/// One world in the Switch menu's scroll view: its icon, the hat when the cosmetic is on, and a
	/// lock while the world is locked.
	/// </summary>
	public class Item : MonoBehaviour
	{
		[SerializeField]
		private Image icon;
		[SerializeField]
		private Image iconCosmetic;
		[SerializeField]
		private GameObject locked;
		[SerializeField]
		private Animator animator;

		private Universes.Data data;
		private Menus.Switch menuSwitch;
		private bool unlocked;

		public Universes.Data Data { get { return data; } }

		public void InitializeUniverse(Universes.Data _data, Menus.Switch _menuSwitch)
		{
			data = _data;
			menuSwitch = _menuSwitch;
			unlocked = data.Unlocked;

			UpdateIcon(false);
		}

		public void Update()
		{
			// A purchase can unlock the world while the menu is open; only the selected world can be
			// bought, so the menu swaps its buy button for the select button with the unlock sound.
			if (data != null && unlocked != data.Unlocked)
			{
				unlocked = data.Unlocked;
				UpdateIcon(true);
				menuSwitch.ButtonSelectUnlocked(unlocked, true);
			}
		}

		public void UpdateIcon(bool _animation)
		{
			icon.sprite = data.Icon;
			iconCosmetic.sprite = data.IconCosmetic;
			iconCosmetic.enabled = data.CosmeticActivated;
			locked.SetActive(!data.Unlocked);

			if (_animation)
				animator.SetTrigger("UpdateIcon");
		}
	}
}
