/*
 * Menu for cloud sign-in. It starts the core menu state when it opens. Exit, also bound to the
 * back button, and Continue both unload the menu, then stop the menu state and finish the click.
 * Continue also starts a cloud login whose result is not used here.
 */
using UnityEngine;

using Utils;
using Stacks;
using Controlers;
using Cores;
using MenuBuilders;
using Cores.Saves;
using Cores.Saves.Clouds;

namespace Menus
{
	public class CloudConnect : Menu
	{
		public void Start()
		{
			Core.Instance.StartMenu();
		}

		public void Update()
		{
			if (Controler.Instance.ButtonBack())
			{
				ButtonExit();
			}
		}


		public void ButtonExit()
		{
			EventSystemManager.Click(_callback => 
			{
				var stack = new Stack();

				stack.AddTask(
					() => {
						MenuBuilders.Manager.Instance
							.Unloader<CloudConnect>()
							.UnloadedDeleguate(stack.EndTask)
							.Unload();
					}, true
				);
				// StopMenu runs only after the unload task ends, which pairs it with the StartMenu
				// call in Start.
				stack.Ended += () => { Core.Instance.StopMenu(); _callback(); };

				stack.Start();
			}, 0.2f);
		}

		public void ButtonContinue()
		{
			EventSystemManager.Click(_callback => 
			{
				var stack = new Stack();

				Cores.Saves.Clouds.Manager.Instance.Login(_success => 
				{
				}, true, false);

				stack.AddTask(
					() => {
						MenuBuilders.Manager.Instance
							.Unloader<CloudConnect>()
							.UnloadedDeleguate(stack.EndTask)
							.Unload();
					}, true
				);
				stack.Ended += () => { Core.Instance.StopMenu(); _callback(); };

				stack.Start();
			}, 0.2f);
		}
	}
}
