/*
 * Runs at startup to compare the stored app version with the running one. On an upgrade it flags a
 * one-time leaderboard reconnect and shows the new-level menu for listed versions. It always
 * stores the running version at the end.
 */
using UnityEngine;
using UnityEngine.UI;
using DesignPatterns;
using Utils;
using Planets;
using Cores.Saves;
using Cores.Socials;
using MenuBuilders;
using Menus;

namespace Cores.Settings
{
	public class AppVersion
	{
		public static void Initiate()
		{
			string currentVersion = Setting.GetVersion();
			string newVersion = Application.version;

			if (currentVersion != newVersion)
			{
				// A fresh install with one unlocked universe reads "0.0.0" and skips this block;
				// the version is still stored below.
				if (Core.Instance.UniverseList.ListUnlocked.Count > 1 || currentVersion != "0.0.0")
				{
					User.SetConnectLeaderboardOneTime(true);

					switch(newVersion)
					{
						case "0.8.3":
							ShowNewLevelMenu();
							break;

						case "0.8.5":
							ShowNewLevelMenu();
							break;
					}
				}
			}

			Setting.SetVersion(newVersion);
		}



		private static void ShowNewLevelMenu()
		{
			MenuBuilders.Manager.Instance.Loader<NewLevel>().Load();
		}
	}
}
