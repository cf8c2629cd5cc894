/*
 * Shows the running game score next to the best score of the current universe and difficulty. It
 * plays the NewTop animation once, either at Start when there is no best or it is already beaten,
 * or later in Update when the score passes it.
 */
using UnityEngine;
using MenuBuilders;
using UnityEngine.UI;
using Cores;
using Cores.Saves;
using SmartLanguages;
using DesignPatterns;

namespace Menus
{
	public class ScoreGame : Menu
	{
		#region Variable
		private Cores.Game game;
		private Core core;

		[SerializeField]
		private Text gameScore;
		[SerializeField]
		private Text topScore;
		private bool newTop;
		private int top;
		[SerializeField]
		private SmartLanguages.Data tutorialText;

		/// <summary>
		/// -1 differs from any game score, so the first Update always writes the score text.
		/// </summary>
		private int gameScoreDisplay = -1;

		[SerializeField]
		private GameObject audioGameObject;
		#endregion

		#region GameLoop
		public void Awake()
		{
			base.Awake();
			this.game = Singleton<Cores.Game>.Instance;
			this.core = Singleton<Core>.Instance;
			this.audioGameObject.SetActive(Singleton<Cores.Settings.Manager>.Instance.SoundEnabled);
		}
		public void Start()
		{
			this.top = Universe.GetUniverseBestScore(this.core.CurrentUniverse.UniversData.Number, this.game.HardMode);
 
			// A stored best of 0 counts as a new top even when the game score is also 0; in that
			// case the audio object is turned off.
			if(this.top == 0 || this.top < this.game.Score)
			{
				this.audioGameObject.SetActive(false);
				NewTop();
			}
			else
				this.topScore.text = "TOP " + this.top;
		}
		public void Update()
		{
			if(this.gameScoreDisplay != this.game.Score)
			{
				this.gameScoreDisplay = this.game.Score;
				this.gameScore.text = this.gameScoreDisplay.ToStringWithLength(3);
			}

			// The newTop flag keeps the trigger to a single firing, and the strict comparison
			// means tying the best does not count.
			if(!this.newTop && this.game.Score > this.top)
				NewTop();
		}
		#endregion

		#region NewTop
		private void NewTop()
		{
			this.newTop = true;
			this.animator.SetTrigger("NewTop");
		}
		#endregion

		#region ButtonAction
		public void ButtonSomething()
		{
		}
		#endregion
	}
}
