/*
 * Credits menu. It moves the camera into credits mode, gathers every PanelCredit under the
 * container, inactive ones included, and gives each one this menu. After half a second it shows
 * the first panel. Each NextPanel call advances one panel, and once past the last it leaves the
 * same way as Back does. Back unloads the credits, leaves camera credits mode, loads Settings,
 * then completes the click.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Cores;
using Cores.Cameras;
using MenuBuilders;
using Stacks;
using Controlers;
using Utils;
using Uis.Credits;

namespace Menus
{
	public class Credits : Menu
	{
		[SerializeField]
		private Canvas canvas;

		[SerializeField]
		private GameObject panelContainer;
		private List<PanelCredit> panelCredits;


		/// <summary>
		/// Starts at -1 so the first NextPanel call shows index 0.
		/// </summary>
		private int panelNumber = -1;


		public void Start()
		{
			var cam = Cam.Instance;
			
			cam.GoToModeCredits(0.5f);

			panelCredits = new List<PanelCredit>(panelContainer.GetComponentsInChildren<PanelCredit>(true));
			foreach(var panelCredit in panelCredits)
			{
				panelCredit.Init(this);	
			}
			

			var stack = new Stack();
			stack.AddWait(0.5f);
			stack.AddTask(NextPanel, false);
			stack.Start();
		}
		public void Update()
		{
			if (Controler.Instance.ButtonBack())
			{
				ButtonBack();
			}
		}


		// Method qui défini la miniature suivante
		public void NextPanel()
		{
			panelNumber++;

			// Si on a atteint la fin de la liste on quitte, sinon on affiche la miniature
			if (panelNumber >= panelCredits.Count)
			{
				ButtonBack();
			}
			else
			{
				panelCredits[panelNumber].Show();
			}
		}

		public void ButtonBack()
		{
			EventSystemManager.Click(_callback => 
			{
				var stack = new Stack();

				stack.AddTask(
					() => {
						Manager.Instance
							.Unloader<Credits>()
							.UnloadedDeleguate(stack.EndTask)
							.Unload();
					}, true
				);
				// Added with false, unlike the unload and load tasks around it, which end through
				// stack.EndTask.
				stack.AddTask(() => {Cam.Instance.LeaveModeCredits(0.5f);}, false);
				stack.AddTask(
					() => {
						Manager.Instance
							.Loader<Settings>()
							.LoadedDeleguate(stack.EndTask)
							.Load();
					}, true
				);

				stack.Ended += _callback;
				stack.Start();
			}, 0.2f);
		}

		/// <summary>
		/// These buttons open external pages in the system browser.
		/// </summary>
		public void ButtonLinkMisaraTwitter()
		{
			Application.OpenURL("https://twitter.com/studio-alpha");
		}
		public void ButtonLinkMisaraFacebook()
		{
			Application.OpenURL("https://www.facebook.com/StudioAlphaGames");
		}
		public void ButtonLinkMisaraInstagram()
		{
			Application.OpenURL("https://www.instagram.com/studio-alpha");
		}


		public void ButtonLinkSeldadorSoundcloud()
		{
			Application.OpenURL("https://soundcloud.com/composer-beta");
		}
		public void ButtonLinkSeldadorBandcamp()
		{
			Application.OpenURL("https://composer-beta.example");
		}
	}
}
