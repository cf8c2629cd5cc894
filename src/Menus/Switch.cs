/*
 * Runs the universe selection menu. Start fills the scroll view with one item per universe and
 * selects the current one, and every later selection change refreshes the title, the select or buy
 * button, the best score, and the info and hat buttons. Update polls the controller for scrolling
 * and back on every frame. The button handlers run inside EventSystemManager.Click, which hands
 * each one a callback to call when it is done. Handlers that change menus queue their steps on a
 * Stack, so the Loading menu reports loaded before Switch is unloaded and the universe is loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Cores;
using Uis.UniverseSelections;
using Utils;
using Universes;
using DesignPatterns;
using Players;
using Players.Cosmetics;
using Controlers;
using Cores.Purchases;
using Cores.Saves;
using MenuBuilders;
using Cores.Settings;
using Stacks;
using UnityEngine.UI;

namespace Menus
{
	public class Switch : Menu
	{
		/// <summary>
		/// The new keyword hides the base Awake, so the base version must be called explicitly here
		/// before the singletons are cached.
		/// </summary>
		new public void Awake()
		{
			base.Awake();
			this.settingsManager = Singleton<Cores.Settings.Manager>.Instance;

			this.core = Singleton<Core>.Instance;
			this.controler = Singleton<Controlers.Controler>.Instance;

			// The audio source exists only when a clip is assigned; ButtonSelectUnlocked checks it
			// for null before playing.
			if (this.audioClip)
			{
				this.audioSource = this.gameObject.AddComponent<AudioSource>();
				this.audioSource.clip = this.audioClip;
				this.audioSource.playOnAwake = false;
			}
		}

		public void Start()
		{
			List<Item> itemList = new List<Item>();
			foreach (Universes.Data data in core.UniverseList.List)
			{
				// Each item is a fresh copy of the prefab loaded from Resources, then bound to its
				// universe data and to this menu.
				Item item = Instantiate(Resources.Load<Item>("Uis/UniverseSelections/Item"));
				item.InitializeUniverse(data, this);

				itemList.Add(item);
			}

			scrollView.Populate(itemList);
			// Subscribing before selecting, so the initial selection sets the title and buttons.
			scrollView.itemSelectedChanged += ItemSelectedChanged;
			// The index is the universe's position in UniverseList.List, which is also the order
			// in which the items were added.
			scrollView.SelectItemInstant(core.CurrentUniverseNumberOnList);

			this.UpdateNumberOfUniverses();
		}

		public void Update()
		{   
			if (this.controler.ScrollSelectionNext()) { scrollView.SelectNextItem(); }
			if (this.controler.ScrollSelectionPrev()) { scrollView.SelectPrevItem(); }

			// Mode Switch
			if (Singleton<Controler>.Instance.ButtonBack()) { this.ButtonBack(); }

			// The counter is rebuilt every frame, so a change to the unlocked list shows on the
			// next frame.
			this.UpdateNumberOfUniverses();
		}

		public void UpdateNumberOfUniverses()
		{
			// Example: 3 unlocked universes out of 10 give "3/10".
			this.numberOfUniverses.text = 
				this.core.UniverseList.ListUnlocked.Count.ToString() +
				"/" +
				this.core.UniverseList.List.Count.ToString();
		}

		private void UpdateTopText(Item _itemSelected)
		{
			// The best score is looked up by universe number and cosmetic state, so switching the
			// hat changes which score is shown; locked universes show no score.
			if (_itemSelected.Data.Unlocked)
			{
				this.topText.text = "TOP " + Cores.Saves.Universe.GetUniverseBestScore(_itemSelected.Data.Number, _itemSelected.Data.CosmeticActivated);
				return;
			}

			this.topText.text = string.Empty;
		}

		public void ItemSelectedChanged(Item _itemSelected)
		{
			// title
			this.titleText.text = _itemSelected.Data.Title;

			// button switch
			this.ButtonSelectUnlocked(_itemSelected.Data.Unlocked);

			// top
			this.UpdateTopText(_itemSelected);

			// info
			if (_itemSelected.Data.InfoPrefab == null)
			{
				// A universe without an InfoPrefab gets a disabled info button, matching the null
				// check in ButtonInfoShow.
				this.buttonInfo.interactable = false;
				this.buttonInfoAnimator.SetTrigger("Disabled");
			}
			else
			{
				this.buttonInfo.interactable = true;
				this.buttonInfoAnimator.SetTrigger("Normal");
			}

			// hat
			if (!_itemSelected.Data.CosmeticUnlocked)
			{
				this.buttonHat.interactable = false;
				this.buttonHatAnimator.SetTrigger("Disabled");
			}
			else
			{
				this.buttonHat.interactable = true;
				this.buttonHatAnimator.SetTrigger("Normal");
			}
		}
		 
		/// <summary>
		/// The sound plays only when _sound is passed as true, an audio source exists and sound is
		/// enabled; selection changes pass no sound.
		/// </summary>
		public void ButtonSelectUnlocked(bool _unlocked, bool _sound = false)
		{
			if (_unlocked)
			{
				this.buttonSelect.SetActive(true);
				this.buttonBuy.SetActive(false);

				if (_sound)
				{
					if (this.audioSource != null && this.settingsManager.SoundEnabled)
					{
						this.audioSource.Play();
					}
				}
			} else {
				this.buttonSelect.SetActive(false);
				this.buttonBuy.SetActive(true);
			}
		}

		/// <summary>
		/// Plays the error animation and shows the given message in its text.
		/// </summary>
		public void ErrorBuy(string _error)
		{
			this.animator.SetTrigger("ErrorBuy");
			this.textErrorBuy.text = _error;
		}

		public void ButtonRandom()
		{
			// Ambient sounds fade out and random mode is set before the menus change. The first
			// task waits for Loading to report loaded; the second unloads Switch without waiting.
			// The click callback is handed on to LoadUniverseRandom, so the click only completes
			// when that load calls it.
			EventSystemManager.Click(delegate (Action _callback) {
				Stack stack = new Stack();
				Ambiants.Ambient.GameStop();
				DesignPatterns.Singleton<Cores.Game>.Instance.SetRandomMode(true);

				stack.AddTask(delegate () {
					MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<Loading>()
						.LoadedDeleguate(delegate () {
							stack.EndTask();
						})
						.Load();
				}, true);

				stack.AddTask(delegate () {
					MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<Switch>()
						.Unload();
				}, false);

				stack.Ended += delegate () {
					core.LoadUniverseRandom(_callback, true);
				};

				stack.Start();
			}, 0.2f);
		}

		public void ButtonInfoShow()
		{
			EventSystemManager.Click(delegate (Action _callback) {
				Stack stack = new Stack();

				stack.AddTask(delegate () {
					// The panel shown before is replaced, not left under the new one.
					if (this.info) { Destroy(this.info); }
					// Destroy(this.info) runs even when the new universe has no InfoPrefab, so the
					// container is empty in that case.
					if (this.scrollView.ItemSelected.Data.InfoPrefab != null)
					{
						GameObject prefab = Instantiate(this.scrollView.ItemSelected.Data.InfoPrefab);
						this.info = prefab;
						RectTransform prefabRect = (RectTransform)prefab.transform;
						prefabRect.SetParent(this.infoContainer.transform);
						prefabRect.localScale = Vector3.one;
						// Zero anchored position and size delta with anchors from 0 to 1 stretch
						// the panel to fill the container.
						prefabRect.anchoredPosition = Vector2.zero;
						prefabRect.anchorMin = Vector2.zero;
						prefabRect.anchorMax = Vector2.one;
						prefabRect.sizeDelta = Vector2.zero;
					}
					this.animator.SetTrigger("InfoShow");
				}, false);

				// The click is released half a second after the show animation is triggered.
				stack.AddWait(0.5f);

				stack.Ended += _callback;

				stack.Start();
			}, 0.2f);
		}

		public void ButtonInfoHide()
		{
			EventSystemManager.Click(delegate (Action _callback) {
				Stack stack = new Stack();

				stack.AddTask(delegate () {
					this.animator.SetTrigger("InfoHide");
				}, false);

				stack.AddWait(0.5f);

				stack.Ended += _callback;

				stack.Start();
			}, 0.2f);
		}

		/// <summary>
		/// Runs at once without EventSystemManager.Click: it flips the cosmetic, updates the item
		/// icon and the global cosmetic state, then reloads the best score for the new state.
		/// </summary>
		public void ButtonSwitchHat()
		{
			this.scrollView.ItemSelected.Data.SwitchCosmeticActivated();
			this.scrollView.ItemSelected.UpdateIcon(true);

			Cosmetic.UpdateCosmeticsActivation();

			this.UpdateTopText(this.scrollView.ItemSelected);
		}

		public void ButtonSelect()
		{
			// Each of the three branches ends the click, either by calling _callback or by handing
			// it to LoadUniverseDefault.
			EventSystemManager.Click(
				delegate (Action _callback) {
					if (this.scrollView.ItemSelected.Data.Unlocked)
					{
						Stack stack = new Stack();

						Ambiants.Ambient.GameStop();
						// The selected data is captured now, so the later load uses the universe
						// chosen at click time, after the Switch menu has been unloaded.
						Universes.Data dataToLoad = this.scrollView.ItemSelected.Data;

						// The universe name is saved as the last one played before any loading
						// starts.
						Cores.Saves.Universe.SetLastUniverseName(dataToLoad.name);
						DesignPatterns.Singleton<Cores.Game>.Instance.SetRandomMode(false);

						stack.AddTask(delegate () {
							MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<Loading>()
								.LoadedDeleguate(delegate () {
									stack.EndTask();
								})
								.Load();
						}, true);

						stack.AddTask(delegate () {
							MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<Switch>()
								.Unload();
						}, false);

						stack.Ended += delegate () {
							core.LoadUniverseDefault(dataToLoad, _callback, true);
						};

						stack.Start();
					} else if (!Singleton<Cores.Purchases.Manager>.Instance.IsInitialized) {
						this.ErrorBuy("Purchase Failure :(\n\n<size=\"50\">IAP not initialized...\nCheck your connexion and retry</size>");
						_callback();
					} else {
						// The purchase is only requested here; the click is released without
						// waiting for its result.
						Singleton<Cores.Purchases.Manager>.Instance.BuyProductID(this.scrollView.ItemSelected.Data.ProductId);
						_callback();
					}
				}, 0.2f);
		}

		public void ButtonBack()
		{
			EventSystemManager.Click(delegate (Action _callback) {
				Stack stack = new Stack();

				stack.AddTask(delegate () {
					// The count of 3 matches the three EndTask callbacks below (unload Switch,
					// load Home, load ScoreCore); the stack ends only after all three have
					// reported.
					stack.EndTaskNeeded(3);
					MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<Switch>()
						.UnloadedDeleguate(delegate () {
							stack.EndTask();
						})
						.Unload();
					MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<Home>()
						.LoadedDeleguate(delegate () {
							stack.EndTask();
						})
						.Load();
					MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<ScoreCore>()
						.LoadedDeleguate(delegate () {
							stack.EndTask();
						})
						.Load();
				}, true);

				stack.Ended += delegate () {
					// The menu is stopped on the core only after all menu changes are done, then
					// the click is released.
					Singleton<Cores.Core>.Instance.StopMenu();
					_callback();
				};

				stack.Start();
			}, 0.2f);
		}

		private Cores.Core core = null;
		private Cores.Settings.Manager settingsManager = null;
		private Controlers.Controler controler = null;

		[SerializeField] private Uis.UniverseSelections.ScrollView scrollView;
		[SerializeField] private Text titleText;
		[SerializeField] private Text topText;
		[SerializeField] private GameObject buttonSelect;
		[SerializeField] private GameObject buttonBuy;
		[SerializeField] private Button buttonInfo;
		[SerializeField] private Animator buttonInfoAnimator;
		[SerializeField] private GameObject infoContainer;
		/// <summary>
		/// The last info panel instantiated by ButtonInfoShow, destroyed before the next one is
		/// created.
		/// </summary>
		private GameObject info = null;
		[SerializeField] private Button buttonHat;
		[SerializeField] private Animator buttonHatAnimator;
		[SerializeField] private Text numberOfUniverses;

		[SerializeField] private AudioClip audioClip;
		private AudioSource audioSource = null;

		[SerializeField] private Text textErrorBuy;

		[SerializeField] private bool debugIAP = false;
	}
}
