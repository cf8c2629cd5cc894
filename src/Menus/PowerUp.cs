/*
 * Shows the power charge as a band that grows with PowerPercent. It also switches the power button
 * animation between available and unavailable whenever the charge crosses full. The help button
 * pauses the game through the click callback.
 */
using UnityEngine;
using MenuBuilders;
using UnityEngine.UI;
using Cores;
using Cores.Saves;
using Utils;
using Players;
using DesignPatterns;

namespace Menus
{
	public class PowerUp : Menu
	{
		#region Variable
		private Player player;

		[SerializeField]
		private Animator powerUpAnimator;

		[SerializeField]
		private RectTransform powerUpBand;

		[SerializeField]
		private Vector2 powerUpBandRange;

		/// <summary>
		/// Starts true, so the first Update with a charge below 1 fires the Unavailable trigger.
		/// </summary>
		private bool available=true;
		#endregion


		#region GameLoop
		public void Start()
		{
			this.player = SingleMonoBehavior<Player>.Instance;
		}

		public void Update()
		{
			// The right offset is interpolated from range.y at 0 charge to range.x at full, e.g.
			// range (20, 200) gives offsetMax.x -200 at 0, -110 at 0.5 and -20 at 1.
			this.powerUpBand.offsetMax = new Vector2(-Mathf.Lerp(this.powerUpBandRange.y, this.powerUpBandRange.x, this.player.Power.PowerPercent), this.powerUpBand.offsetMax.y);

			// The flag makes each trigger fire once per crossing rather than every frame.
			if(this.available && this.player.Power.PowerPercent < 1)
			{
				this.available = false;
				this.powerUpAnimator.SetTrigger("Unavailable");
			}
			else if(!this.available && this.player.Power.PowerPercent >= 1)
			{
				this.available = true;
				this.powerUpAnimator.SetTrigger("Available");
			}

		}
		#endregion

		#region ButtonAction
		public void ButtonHelp()
		{
			EventSystemManager.Click(_callback =>
			{
				Singleton<Cores.Game>.Instance.PauseGame(_callback, true);
			}, 0);
		}
		#endregion
	}
}
