/*
 * Death screen menu. In the tutorial it hides the share and top buttons, and it always hands its
 * notification slots to the death notification manager. Continue, also bound to the back button,
 * resets the game. Share and Top each load one menu and unload Death, ScoreGame and ScoreCore in a
 * single task. The click finishes when the stack ends.
 */
using System.Collections.Generic;
using UnityEngine;

using Stacks;
using Controlers;
using Cores;
using MenuBuilders;
using Utils;

using Cores.Socials;
using Cores.DeathNotifications;

namespace Menus
{
	public class Death : Menu
	{
		[SerializeField]
		private List<Notification> notificationGameObjects = new List<Notification>();

		[SerializeField]
		private GameObject buttonShareGameObject;

		[SerializeField]
		private GameObject buttonTopGameObject;


		public void Start()
		{
			if (Core.Instance.OnCircumstanceTutorial)
			{
				buttonShareGameObject.SetActive(false);
				buttonTopGameObject.SetActive(false);
			}

			Cores.DeathNotifications.Manager.Instance.LoadNotifications(notificationGameObjects);
		}
		public void Update()
		{
			if (Controler.Instance.ButtonBack())
			{
				ButtonContinue();
			}
		}


		public void ButtonContinue()
		{
			EventSystemManager.Click(_callback => 
			{
				// The click's completion callback is handed to ResetGame rather than called here.
				Cores.Game.Instance.ResetGame(_callback);
			}, 0.2f);
		}

		public void ButtonShare()
		{
			EventSystemManager.Click(_callback => 
			{
				var stack = new Stack();

				stack.AddTask(
					() => {
						// Sets four expected EndTask calls, one for each load or unload started
						// below.
						stack.EndTaskNeeded(4);
						MenuBuilders.Manager.Instance
							.Loader<Picture>()
							.LoadedDeleguate(stack.EndTask)
							.Load();
						MenuBuilders.Manager.Instance
							.Unloader<Death>()
							.UnloadedDeleguate(stack.EndTask)
							.Unload();
						MenuBuilders.Manager.Instance
							.Unloader<ScoreGame>()
							.UnloadedDeleguate(stack.EndTask)
							.Unload();
						MenuBuilders.Manager.Instance
							.Unloader<ScoreCore>()
							.UnloadedDeleguate(stack.EndTask)
							.Unload();
					}, true
				);

				// The click completes only after the stack ends.
				stack.Ended += _callback;
				stack.Start();
			}, 0.1f);
		}

		public void ButtonTop()
		{
			EventSystemManager.Click(_callback => 
			{
				var stack = new Stack();

				stack.AddTask(
					() => {
						// Four again: one load, whichever menu is chosen, plus the three unloads.
						stack.EndTaskNeeded(4);
						// A logged-in player goes to Top. Otherwise FacebookConnect is loaded in
						// its place.
						if (Cores.Socials.Manager.Instance.Logged)
						{
							MenuBuilders.Manager.Instance
								.Loader<Top>()
								.LoadedDeleguate(stack.EndTask)
								.Load();
						}
						else
						{
							MenuBuilders.Manager.Instance
								.Loader<FacebookConnect>()
								.LoadedDeleguate(stack.EndTask)
								.Load();
						}

						MenuBuilders.Manager.Instance
							.Unloader<Death>()
							.UnloadedDeleguate(stack.EndTask)
							.Unload();
						MenuBuilders.Manager.Instance
							.Unloader<ScoreGame>()
							.UnloadedDeleguate(stack.EndTask)
							.Unload();
						MenuBuilders.Manager.Instance
							.Unloader<ScoreCore>()
							.UnloadedDeleguate(stack.EndTask)
							.Unload();
					}, true
				);

				stack.Ended += _callback;
				stack.Start();
			}, 0.2f);
		}
	}
}
