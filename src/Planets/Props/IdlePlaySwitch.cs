/*
 * Enabled instances with an Animator join a shared list; the first instance to update in a frame
 * reads the Game state and, only when it changes, sends "Idle" or "Play" to every instance in the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

// Switch between Idle and Play, based on Game state
namespace Planets.Props
{
	public class IdlePlaySwitch : MonoBehaviour
	{
		static Cores.Game game;
		
		Animator animator;
		
		static List<IdlePlaySwitch> idlePlaySwitchs = new List<IdlePlaySwitch>();
		
		// Animate only on frame
		static int frameUpdate = -1;
		/// <summary>
		/// Last mode sent to the list, so triggers fire only on a change.
		/// </summary>
		static bool play = false;
		

		public void OnEnable()
		{
			animator = GetComponent<Animator>();
			if (animator != null)
			{
				idlePlaySwitchs.AddIfNotContains(this);
				// One enabled while the game already plays misses the switch: it plays at once.
				if (play) Play();
			}
			else
			{
				// Without an Animator the component turns itself off and never joins the list.
				enabled = false;
			}
		}
		
		public void OnDisable()
		{
			idlePlaySwitchs.RemoveIfContains(this);
		}
		
		public void Awake()
		{
			if (game == null)
			{
				game = DesignPatterns.Singleton<Cores.Game>.Instance;
			}
		}
		

		public void Update()
		{
			// Only one instance per frame passes this check, however many exist.
			if (frameUpdate != Time.frameCount)
			{
				frameUpdate = Time.frameCount;

				// Awake, Idle, Death and OnDeath count as idle; every other state counts as play.
				if (game.OnStateAwake || game.OnStateIdle || game.OnStateDeath || game.OnStateOnDeath)
				{
					if (play)
					{
						play = false;
						
						foreach (IdlePlaySwitch idlePlaySwitch in idlePlaySwitchs)
						{
							idlePlaySwitch.Idle();
						}
					}
				}
				else
				{
					if (!play)
					{
						play = true;
						
						foreach (IdlePlaySwitch idlePlaySwitch in idlePlaySwitchs)
						{
							idlePlaySwitch.Play();
						}
					}
				}
			}
		}

		// Animator trigger
		void Play()
		{
			animator.SetTrigger("Play");
		}

		void Idle()
		{
			animator.SetTrigger("Idle");
		}
	}
}
