/*
 * Walks the player through the controls as a timed sequence on a Stack: turning left, turning
 * right and, when the player has a power, using it, each step waiting until Update sees the
 * matching input. The static flags are shared with other code: OnlyTutorialPower skips the
 * movement steps, and TutorialDone is false while the full tutorial runs. Food creation is paused
 * in Awake; it is resumed, and the ScoreGame and Game menus are loaded, at the end only if the
 * game is then in its run state.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;
using Controlers;
using MenuBuilders;
using Stacks;
using DesignPatterns;
using Foods;
using Cores.Saves;
using Players;

namespace Menus
{
	public class TutorialGame : Menu
	{
		public static bool TutorialDone = true;
		public static bool TutorialPowerBar = false;
		public static bool OnlyTutorialPower = false;

		/// <summary>
		/// How long, in seconds, a turn must be held without a break for a turn step to count.
		/// </summary>
		[SerializeField] private float turnTapTime = 0.1f;

		/// <summary>
		/// While false, Update counts no input and no input step can finish; Deactivate and
		/// Activate switch it.
		/// </summary>
		private bool activate = true;

		[SerializeField] private List<GameObject> tutoMobile = new List<GameObject>();
		[SerializeField] private List<GameObject> tutoDesktop = new List<GameObject>();

		private Controlers.Controler controler;

		new public void Awake()
		{
			base.Awake();

			this.controler = DesignPatterns.Singleton<Controlers.Controler>.Instance;

			if (DesignPatterns.SingleMonoBehavior<Foods.Manager>.Exist())
			{
				DesignPatterns.SingleMonoBehavior<Foods.Manager>.Instance.PauseCreation();
			}
		
			foreach (GameObject tuto in this.tutoDesktop)
			{
				// Only the desktop hints are hidden here; the mobile hints keep their state.
				tuto.SetActive(false);
			}
		}

		public void Update()
		{
			if (this.activate)
			{
				if (this.turnLeftActivate)
				{
					// The timer counts down only while the turn is held and resets when it is
					// released. Example: with 0.1 seconds and frames of 0.016 seconds, about 7
					// frames of unbroken left input are needed.
					if (this.controler.CharacterRotation() < 0)
					{
						this.turnLeftTime -= Time.deltaTime;
						if (this.turnLeftTime <= 0)
						{
							this.turnLeftUsed = true;
							this.turnLeftActivate = false;
						}
					} else {
						this.turnLeftTime = this.turnTapTime;
					}
				}

				if (this.turnRightActivate)
				{
					if (this.controler.CharacterRotation() > 0)
					{
						this.turnRightTime -= Time.deltaTime;
						if (this.turnRightTime <= 0)
						{
							this.turnRightUsed = true;
							this.turnRightActivate = false;
						}
					} else {
						this.turnRightTime = this.turnTapTime;
					}
				}

				// Power needs only one frame with the power input while the power step is active.
				if (this.powerActivate && this.controler.CharacterPower())
				{
					this.powerUsed = true;
					this.powerActivate = false;
				}
			}
		}

		private Stack tutorialStack;

		private bool turnLeftUsed;
		private float turnLeftTime;
		private bool turnLeftActivate;
		private bool turnRightUsed;
		private float turnRightTime;
		private bool turnRightActivate;
		private bool powerActivate;
		private bool powerUsed;

		public void Start()
		{
			this.tutorialStack = new Stack();

			if (!OnlyTutorialPower)
			{
				TutorialDone = false;
				TutorialPowerBar = false;

				this.tutorialStack.AddWait(1f);
			
				// The first delegate shows the hint and arms the left-turn check; the second
				// reports turnLeftUsed while the menu is active and false otherwise, so the step
				// cannot finish while deactivated.
				this.tutorialStack.AddTask(delegate ()
				{
					this.animator.SetBool("HandTapLeft", true);
				
					this.turnLeftTime = this.turnTapTime;
					this.turnLeftActivate = true;
				}, delegate ()
				{
					if (this.activate)
					{
						return this.turnLeftUsed;
					}
				
					return false;
				});
			
				this.tutorialStack.AddWait(0.25f);
			
				this.tutorialStack.AddTask(delegate ()
				{
					this.animator.SetBool("HandTapLeft", false);
				}, false);
			
				this.tutorialStack.AddWait(0.5f);
			
				this.tutorialStack.AddTask(delegate ()
				{
					this.animator.SetBool("HandTapRight", true);
				
					this.turnRightTime = this.turnTapTime;
					this.turnRightActivate = true;
				}, delegate ()
				{
					if (this.activate)
					{
						return this.turnRightUsed;
					}
				
					return false;
				});
			
				this.tutorialStack.AddWait(0.25f);
			
				this.tutorialStack.AddTask(delegate ()
				{
					// The movement tutorial is saved as done once both turns are finished.
					User.SetTutorialMoveDone(true);
				
					this.animator.SetBool("HandTapRight", false);
				}, false);
			
				// The extra second is only queued when the power steps will follow the movement
				// steps.
				if (SingleMonoBehavior<Player>.Instance.HasPower)
				{
					this.tutorialStack.AddWait(1f);
				}
			}
		
			// Skipped entirely for a player without a power; when OnlyTutorialPower is set, these
			// are the only input steps.
			if (SingleMonoBehavior<Player>.Instance.HasPower)
			{
				this.tutorialStack.AddWait(0.25f);
			
				this.tutorialStack.AddTask(delegate ()
				{
					TutorialPowerBar = true;
				
					// TutorialPowerBar is set before the PowerUp menu loads, and the stack moves
					// on once that menu reports loaded.
					MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<PowerUp>()
						.LoadedDeleguate(this.tutorialStack.EndTask)
						.Load();
				}, true);
			
				this.tutorialStack.AddWait(0.5f);
			
				this.tutorialStack.AddTask(delegate ()
				{
					this.animator.SetBool("HandTapPower", true);
				
					this.powerActivate = true;
				}, delegate ()
				{
					if (this.activate)
					{
						return this.powerUsed;
					}
				
					return false;
				});
			
				this.tutorialStack.AddWait(0.25f);
			
				this.tutorialStack.AddTask(delegate ()
				{
					User.SetTutorialPowerDone(true);
				
					this.animator.SetBool("HandTapPower", false);
				}, false);
			}
		
			this.tutorialStack.AddWait(1f);
		
			this.tutorialStack.AddTask(delegate () {
				// The menu is unloaded only when it is still loaded, and the stack continues once
				// the unload reports done.
				if (MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.MenuIsLoaded<TutorialGame>())
				{
					MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<TutorialGame>()
						.UnloadedDeleguate(delegate () {
							this.tutorialStack.EndTask();
						}).Unload();
				}
			}, true);

			this.tutorialStack.AddWait(0.25f);

			this.tutorialStack.Ended += delegate ()
			{
				// Only in the run state are food creation resumed, the ScoreGame and Game menus
				// loaded and the flags reset; otherwise everything stays as it is.
				if (Singleton<Cores.Game>.Instance.OnStateRun)
				{
					if (DesignPatterns.SingleMonoBehavior<Foods.Manager>.Exist())
					{
						DesignPatterns.SingleMonoBehavior<Foods.Manager>.Instance.UnpauseCreation();
					}

					MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<ScoreGame>()
						.Load();

					MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<Game>()
						.Load();

					TutorialGame.TutorialDone = true;
					TutorialGame.OnlyTutorialPower = false;
				}
			};
		
			this.tutorialStack.Start();
		}

		/// <summary>
		/// Stops input counting and holds the current step until Activate is called.
		/// </summary>
		public void Deactivate()
		{
			this.activate = false;
			this.animator.SetTrigger("Deactivate");
		}

		public void Activate()
		{
			this.activate = true;
			this.animator.SetTrigger("Activate");
		}
	}
}
