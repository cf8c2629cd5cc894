using System;
using UnityEngine;

using Utils;
using Stacks;
using Controlers;
using Cores;
using MenuBuilders;
using Cores.Socials;

namespace Menus
{
	/// <summary>
	/// Social login screen. After the external login returns, it polls the logged state up to 4
	/// times, once a second, and pauses while the app is in the background.
	/// </summary>
	public class FacebookConnect : Menu
	{
		private Cores.Socials.Manager socialManager;
		private int loginTryNumber;

		private bool applicationInBackground;

		private Stack stackCheckLogin;

		private WWW wwwUpdateLogged;

		private bool disposed;

		public void Awake()
		{
			base.Awake();

			socialManager = Cores.Socials.Manager.Instance;
		}

		public void OnApplicationFocus(bool _focus)
		{
			applicationInBackground = !_focus;
		}
		public void Update()
		{
			if (Controler.Instance.ButtonBack())
			{
				ButtonBack();
			}
		}


		// Méthode qui est le quit du menu
		public void ButtonBack()
		{
			EventSystemManager.Click(_callback =>
			{
				// On vérifie qu'on ne check pas les logins pour les arrêter
				try
				{
					// Si la stack n'est pas null (Peut être unity qui gère mal les null coment en c++ comme je pensais)
					if (stackCheckLogin != null)
					{
						stackCheckLogin.Destroy(stackCheckLogin);
					}
				}
				catch (Exception exception)
				{
					Debug.Log(exception);
				}


				// On stop le www
				try
				{
					// Si le www n'est pas null (Peut être unity qui gère mal les null coment en c++ comme je pensais)
					if (wwwUpdateLogged != null)
					{
						wwwUpdateLogged.Dispose();
					}
				}
				catch (Exception exception)
				{
					Debug.Log(exception);
				}
				// Stops any pending login-state reply from starting a new poll after the menu has
				// been left.
				disposed = true;


				var stack = new Stack();

				stack.AddTask(
					() => {
						// One unload and three loads below, so four completions are expected.
						stack.EndTaskNeeded(4);
						MenuBuilders.Manager.Instance
							.Unloader<FacebookConnect>()
							.UnloadedDeleguate(stack.EndTask)
							.Unload();

						MenuBuilders.Manager.Instance
							.Loader<Death>()
							.LoadedDeleguate(stack.EndTask)
							.Load();
						MenuBuilders.Manager.Instance
							.Loader<ScoreGame>()
							.LoadedDeleguate(stack.EndTask)
							.Load();
						MenuBuilders.Manager.Instance
							.Loader<ScoreCore>()
							.LoadedDeleguate(stack.EndTask)
							.Load();
					}, true
				);

				stack.Ended += _callback;
				stack.Start();
			}, 0.2f);
		}


		public void ButtonLogin()
		{
			EventSystemManager.Click(_callback =>
			{
				// On défini les essaies de recharger le login à 5
				loginTryNumber = 5;

				// On play l'animator du connexion
				animator.SetTrigger("Connect");

				// On défini l'action pour le retour du compte
				socialManager.Login(() =>
									{
										// On continue le click
										CheckLogin();
										_callback();
									},
									() =>
									{
										// On continue le click
										LoginCanceled();
										_callback();

									}
				);
			}, 0.2f);
		}

		public void LoginCanceled()
		{
			animator.SetTrigger("ConnectError");
		}

		private void Logged()
		{
			EventSystemManager.Click(_callback =>
			{
				var stack = new Stack();

				// On met à jour le score direct quand on revient dans l'application
				socialManager.SetScore(Core.Instance.CurrentUniverse.UniversData.Number, Cores.Game.Instance.HardMode, Cores.Game.Instance.Score, null);

				stack.AddTask(
					() => {
						stack.EndTaskNeeded(2);
						
						// On ferme le menu de connexion
						MenuBuilders.Manager.Instance
							.Unloader<FacebookConnect>()
							.UnloadedDeleguate(stack.EndTask)
							.Unload();

						// On va sur le top
						MenuBuilders.Manager.Instance
							.Loader<Top>()
							.LoadedDeleguate(stack.EndTask)
							.Load();
					}, true
				);

				stack.Ended += _callback;
				stack.Start();
			}, 0.2f);
		}


		// Method qui check si la personne est bien login
		private void CheckLogin()
		{
			// On start la coroutine de test
			stackCheckLogin = new Stack();

			stackCheckLogin.AddWait(1f);
			stackCheckLogin.AddTask(
				() => {
					// Si en arrière plan, on continue
					if (applicationInBackground)
					{
						// Time spent in the background does not use up tries; the check is simply
						// rescheduled one second later.
						CheckLogin();
					}
					else
					{
						// On retire un essaie
						loginTryNumber--;
						if (loginTryNumber > 0)
						{
							// Kept so that ButtonBack can dispose of an ongoing request when
							// leaving.
							wwwUpdateLogged = socialManager.UpdateLogged(_valid => 
							{
								if (_valid && socialManager.Logged)
								{
									Logged();
								}
								else
								{
									if (!disposed)
									{
										CheckLogin();
									}
								}
							});
						}
						else
						{
							animator.SetTrigger("ConnectError");
						}
					}
				}, false
			);
			stackCheckLogin.Start();
		}
	}
}
