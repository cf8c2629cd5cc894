/*
 * Drives the app's state and universe loading. Start shows the loading menu, starts the cloud
 * manager, reads the saved score and picks a universe load. LoadUniverse queues tasks on a Stack:
 * unload any current universe, load the new data until UniverseLoaded sets currentUniverse, wait
 * briefly, then open menus. When the stack ends, state becomes Ready and Update starts a game on
 * controller input. Score changes are saved through User and refresh the score menu when it is
 * loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using DesignPatterns;
using Stacks;
using Stacks.Tasks;
using MenuBuilders;

using Ambiants;
using Controlers;
using Universes;
using Cores.Datas;
using Cores.Settings;
using Cores.Socials;
using Cores.Purchases;
using Cores.DeathNotifications;
using Cores.Saves;
using Cores.Saves.Clouds;

namespace Cores
{
	[Singleton(true, "Cores/Core")]
	public class Core : Singleton<Core>
	{
		private Game game;
		private Settings.Manager settingsManager;
		private Socials.Manager socialManager;
		private Purchases.Manager PurchasesManager;
		private DeathNotifications.Manager deathNotificationManager;
		private Controler controler;
		private MenuBuilders.Manager menuBuilder;
		private Saves.Clouds.Manager cloudManager;

		/// <summary>
		/// Becomes Load while LoadUniverse runs and Ready when its stack ends; StartGame, StartMenu
		/// and their Stop methods move between Game, Menu and Ready.
		/// </summary>
		private States state = States.Awake;
		private Circumstances circumstance = Circumstances.Default;
		[SerializeField] private UniverseList universeList;
		private Universes.Universe currentUniverse;
		private int score = 0;
		private bool menuLoaded = false;

		//GET
		public Circumstances Circumstance
		{
			get
			{
				return circumstance;
			}
		}
		public UniverseList UniverseList
		{
			get
			{
				return universeList;
			}
		}
		public Universes.Universe CurrentUniverse
		{
			get
			{
				return currentUniverse;
			}
		}
		public int CurrentUniverseNumberOnList
		{
			get
			{
				// Requires a loaded universe, since it reads currentUniverse.UniversData directly.
				return universeList.UniverseNumberOnList(currentUniverse.UniversData);
			}
		}
		public int Score
		{
			get
			{
				return score;
			}
		}


		public bool OnStateAwake
		{
			get
			{
				return state == States.Awake;
			}
		}
		public bool OnStateLoad
		{
			get
			{
				return state == States.Load;
			}
		}
		public bool OnStateMenu
		{
			get
			{
				return state == States.Menu;
			}
		}
		public bool OnStateReady
		{
			get
			{
				return state == States.Ready;
			}
		}
		public bool OnStateGame
		{
			get
			{
				return state == States.Game;
			}
		}

		public bool OnCircumstanceDefault
		{
			get
			{
				return circumstance == Circumstances.Default;
			}
		}
		public bool OnCircumstanceTutorial
		{
			get
			{
				return circumstance == Circumstances.Tutorial;
			}
		}
		public bool OnCircumstanceGraphicsDetection
		{
			get
			{
				return circumstance == Circumstances.GraphicsDetection;
			}
		}


		//UNITY METHODS
		public void Awake()
		{
			base.Awake();

			game = Game.Instance;
			settingsManager = Settings.Manager.Instance;
			PurchasesManager = Purchases.Manager.Instance;
			deathNotificationManager = DeathNotifications.Manager.Instance;
			controler = Controler.Instance;
			menuBuilder = MenuBuilders.Manager.Instance;
			cloudManager = Saves.Clouds.Manager.Instance;

			//Do requests
			Remote.Initialize
			(
				0.5f,
				delegate
				{
				}
			);

			universeList.Initialize(Universes.Data.Force.Default, Universes.Data.Force.Default);
		}

		public void Start()
		{
			if (!menuBuilder.MenuIsLoaded<Menus.Loading>())
			{
				menuBuilder.Loader<Menus.Loading>().Load();
			}

			cloudManager.Initialize();

			// The score comes from the save before any universe load begins.
			score = User.GetCoreScore();

			LoadUniverseAuto();
		}

		public void Update()
		{
			switch (state)
			{
				case States.Ready:
					// Controller start input is checked only while the state is Ready.
					if (controler.StartGame())
					{
						StartGame();
					}
					break;
			}
		}

		//UNIVERSE METHODS
		private void LoadUniverseAuto()
		{
			if (Setting.GetLoadGraphicsDetection())
			{
				// Passes itself as the callback, so once the detection load ends the choice runs
				// again; if GetLoadGraphicsDetection then returns false, it goes on to the
				// tutorial or default load.
				LoadUniverseGraphicsDetection(LoadUniverseAuto);
			}
			else if (!User.GetTutorialMoveDone())
			{
				LoadUniverseTutorial(null, true);
			}
			else
			{
				LoadUniverseDefault(null, true);
			}
		}

		private Universes.Data SavedUniverseData()
		{
			// The saved name defaults to the first list entry's name. An unknown or locked
			// universe falls back to the first unlocked one, and the result is null when none is
			// unlocked.
			string universeName = Saves.Universe.GetLastUniverseName(universeList.List[0].name);
			Universes.Data tempUniverseData = universeList.SearchByName(universeName);

			if (tempUniverseData == null || !tempUniverseData.Unlocked)
			{
				tempUniverseData = null;
				foreach (Universes.Data universeData in universeList.List)
				{
					if (universeData.Unlocked)
					{
						tempUniverseData = universeData;
						break;
					}
				}
			}

			return tempUniverseData;
		}

		public void LoadUniverseDefault(System.Action _callback = null, bool _loadMenus = true)
		{
			LoadUniverse(Circumstances.Default, SavedUniverseData(), _callback, _loadMenus);
		}

		public void LoadUniverseDefault(Universes.Data _universeData, System.Action _callback = null, bool _loadMenus = true)
		{
			LoadUniverse(Circumstances.Default, _universeData, _callback, _loadMenus);
		}

		public void LoadUniverseRandom(System.Action _callback = null, bool _loadMenus = true)
		{
			LoadUniverse(Circumstances.Default, universeList.ListUnlocked.Random(), _callback, _loadMenus);
		}

		public void LoadUniverseTutorial(System.Action _callback = null, bool _loadMenus = true)
		{
			LoadUniverse(Circumstances.Tutorial, SavedUniverseData(), _callback, _loadMenus);
		}

		public void LoadUniverseGraphicsDetection(System.Action _callback)
		{
			LoadUniverse(Circumstances.GraphicsDetection, universeList.GraphicsDetection, _callback, true);
		}

		private void LoadUniverse(Circumstances _circumstance, Universes.Data _universeData, System.Action _callback = null, bool _loadMenus = true)
		{
			// State and circumstance are set before anything is queued, so the circumstance checks
			// below see the new value.
			state = States.Load;
			circumstance = _circumstance;

			Stack stack = new Stack();

			if (currentUniverse != null)
			{
				// Unloading is queued ahead of the load only when a universe is present.
				stack.AddTask
				(
					new Task.Method
					(
						delegate
						{
							currentUniverse.UniversData.Unload(stack);						
						}
					),
					true
				);
			}

			stack.AddTask
			(
				new Task.Method
				(
					delegate
					{
						_universeData.Load(stack);
					}
				),
				new Task.IsEnded
				(
					delegate
					{
						// This step ends once UniverseLoaded sets currentUniverse. That depends on
						// UniverseUnloaded having cleared it during the unload task; otherwise the
						// old reference would end the step at once.
						return currentUniverse != null;
					}
				)
			);

			stack.AddWait(0.2f);

			if (OnCircumstanceGraphicsDetection)
			{
				stack.AddTask
				(
					new Task.Method(
						delegate
						{
							menuBuilder.Loader<Menus.GraphicsDetection>().LoadDataDeleguate
							(
								delegate (Menus.GraphicsDetection _graphicsDetection)
								{
									// The detection menu's callback ends this stack task.
									_graphicsDetection.Callback = stack.EndTask;
								}
							).Load();
						}
					),
					true
				);
			}

			if (OnCircumstanceDefault || OnCircumstanceTutorial)
			{
				if (_loadMenus)
				{
					game.IdleGame();

					stack.AddTask
					(
						new Task.Method
						(
							delegate
							{
								// Counts the stack.EndTask callbacks handed out below. For
								// example, Default with the cloud offer shown and the loading menu
								// present gives 4.
								int menuNumber = 1;

								menuBuilder.Loader<Menus.Home>().LoadedDeleguate(stack.EndTask).Load();

								// The cloud offer is shown at most once, because the flag is saved
								// before the menu loads.
								if (OnCircumstanceDefault && !User.GetCloudAlreadyRequested() && cloudManager.ServiceAvailable() && !cloudManager.Authenticated() && !menuBuilder.MenuIsLoaded<Menus.NewLevel>())
								{
									User.SetCloudAlreadyRequested(true);

									menuBuilder.Loader<Menus.CloudConnect>().LoadedDeleguate(stack.EndTask).Load();

									menuNumber++;
								}
								
								if (OnCircumstanceDefault)
								{
									menuBuilder.Loader<Menus.ScoreCore>().LoadedDeleguate(stack.EndTask).Load();

									menuNumber++;
								}

								if(menuBuilder.MenuIsLoaded<Menus.Loading>())
								{
									Menus.Loading loadingMenu = menuBuilder.GetLoadedMenu<Menus.Loading>();

									loadingMenu.Loaded
									(
										stack.EndTask,
										Ambient.GameAwake
									);

									menuNumber++;
								}

								stack.EndTaskNeeded(menuNumber);
							}
						),
						true
					);
				}
			}

			stack.Ended += delegate
			{
				// Ready is set before the callback, so a callback that starts another load sees
				// the state change again.
				state = States.Ready;

				if (_callback != null)
				{
					_callback();
				}
			};

			stack.Start();
		}

		//VARIOUS ACTIONS
		public void UniverseLoaded(Universes.Universe _universe)
		{
			// Setting this is what lets the pending load task in LoadUniverse finish.
			currentUniverse = _universe;

			Players.Cosmetics.Cosmetic.UpdateCosmeticsActivation();
		}

		public void UniverseUnloaded()
		{
			currentUniverse = null;
		}

		//MENUS METHODS
		public void AddScore(int _score, float _animDelay = 0.5f)
		{
			// Each change is saved at once, and the score menu animates only if it is already
			// loaded.
			score += _score;
			User.SetCoreScore(score);
			if (menuBuilder.MenuIsLoaded<Menus.ScoreCore>())
			{
				Menus.ScoreCore scoreMenu = menuBuilder.GetLoadedMenu<Menus.ScoreCore>();
				scoreMenu.UpdateScoreAnimation(_animDelay);
			}
		}

		public void RemoveScore(int _score, float _animDelay = 0.5f)
		{
			score -= _score;
			User.SetCoreScore(score);
			if (menuBuilder.MenuIsLoaded<Menus.ScoreCore>())
			{
				Menus.ScoreCore scoreMenu = menuBuilder.GetLoadedMenu<Menus.ScoreCore>();
				scoreMenu.UpdateScoreAnimation(_animDelay);
			}
		}

		public void SetScore(int _score)
		{
			score = _score;
			User.SetCoreScore(score);
			if (menuBuilder.MenuIsLoaded<Menus.ScoreCore>())
			{
				Menus.ScoreCore scoreMenu = menuBuilder.GetLoadedMenu<Menus.ScoreCore>();
				// SetScore refreshes the menu without an animation.
				scoreMenu.UpdateScore();
			}
		}

		//GAME METHODS
		public void StartGame()
		{
			game.StartGame();

			state = States.Game;
		}
		public void StopGame()
		{
			// Returning to Ready makes Update check for start input again.
			state = States.Ready;
		}

		//MENU METHODS
		public void StartMenu()
		{
			state = States.Menu;
		}
		public void StopMenu()
		{
			state = States.Ready;
		}

		//STRUCTURES
		public enum States : int
		{
			Awake,
			Load,
			Menu,
			Ready,
			Game
		}

		public enum Circumstances : int
		{
			Default,
			Tutorial,
			GraphicsDetection
		}
	}
}
