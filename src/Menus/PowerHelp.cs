/*
 * A help panel for the player's power. At Start it puts the power's help clip into the video
 * player when the player has one, and its close button resumes the game through the click
 * callback.
 */
using UnityEngine;
using MenuBuilders;
using UnityEngine.UI;
using UnityEngine.Video;
using Cores;
using Players;
using Utils;
using DesignPatterns;

namespace Menus
{
	public class PowerHelp : Menu
	{
		#region Variable
		private Player player;

		[SerializeField]
		private VideoPlayer videoPlayer;
		#endregion

		#region GameLoop
		public void Start()
		{
			this.player = SingleMonoBehavior<Player>.Instance;

			// Without a power, the clip already assigned to the video player is kept.
			if(this.player.HasPower)
				this.videoPlayer.clip = this.player.Power.HelpClip;
		}
		public void Update()
		{
		}
		#endregion

		#region ButtonAction
		public void ButtonClose()
		{
			EventSystemManager.Click(_callback =>
			{
				Singleton<Cores.Game>.Instance.ResumeGame(_callback);
			}, 0);
		}
		#endregion
	}
}
