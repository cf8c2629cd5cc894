/*
 * Displays the core score and animates its changes. Awake shows the current score at once.
 * UpdateScoreAnimation later counts on screen from the shown value to the new score.
 * coreScoreDisplay records what is on screen and is committed only when the count ends, so the
 * difference to animate can be measured from it.
 */
using System.Collections.Generic;
using UnityEngine;
using MenuBuilders;
using UnityEngine.UI;
using MovementEffects;
using Cores;
using Cores.Saves;
using Stacks;
using Stacks.Tasks;
using DesignPatterns;

namespace Menus
{
	public class ScoreCore : Menu
	{
		#region Variable
		private Core core;

		[SerializeField]
		private Text coreScore;
		[SerializeField]
		private Text addScore;
		[SerializeField]
		private AnimationCurve animationTime;

		/// <summary>
		/// -1 until Awake writes the real score through UpdateScore.
		/// </summary>
		private int coreScoreDisplay = -1;
		[SerializeField]
		private GameObject audioGameObject;
		#endregion

		#region GameLoop
		public void Awake()
		{
			base.Awake();
			this.core = Singleton<Core>.Instance;
			UpdateScore();
			this.audioGameObject.SetActive(Singleton<Cores.Settings.Manager>.Instance.SoundEnabled);
		}
		#endregion

		#region CoreScoreAnimation
		public void UpdateScore()
		{
			this.coreScoreDisplay = core.Score;
			this.coreScore.text = this.coreScoreDisplay.ToStringWithLength(3);
		}
		public void UpdateScoreAnimation(float _wait=0)
		{
			// The change since the last displayed value, e.g. shown 40 and score 55 give 15.
			int addScoreInt = this.core.Score - this.coreScoreDisplay;
			// The curve is sampled at the change clamped to 0..100, so a change of 250 takes the
			// same time as 100 and any drop is timed as 0.
			float duration = this.animationTime.Evaluate(Mathf.Min(100, Mathf.Max(0, addScoreInt)));

			// No popup or count is started when the score is unchanged.
			if(addScoreInt != 0)
			{
				Stack stack = new Stack();
				stack.AddWait(_wait);
				stack.AddTask(new Task.Method(() =>
				{
					this.addScore.text = (addScoreInt > 0 ? "+" : string.Empty)+ addScoreInt.ToString();
					animator.SetTrigger("AddScoreText");
					Timing.RunCoroutine(UpdateScoreAnimationCoroutine(duration));
				}), true);
				stack.Start();
			}
		}
		private IEnumerator<float> UpdateScoreAnimationCoroutine(float _duration)
		{
			float timeStart = Time.time;
			float percent = 0;

			animator.SetBool("AddScoreAnim", true);

			while(percent < 1)
			{
				// Progress is measured with Time.time from the coroutine's start and capped at 1
				// so the last frame lands exactly on the score.
				percent = (Time.time - timeStart) / _duration;
				if(percent > 1)
					percent = 1;

				// Lerp runs from the value shown before the animation to the current score, e.g.
				// 40 to 55 at 0.5 shows 48.
				int scoreToDisplay = Mathf.RoundToInt(Mathf.Lerp(this.coreScoreDisplay, this.core.Score, percent));
				this.coreScore.text = scoreToDisplay.ToStringWithLength(3);

				yield return Timing.WaitForOneFrame;
			}

			animator.SetBool("AddScoreAnim", false);
			
			// Committing the final value here makes the next animation start from this score.
			this.coreScoreDisplay = this.core.Score;
			this.coreScore.text = this.coreScoreDisplay.ToStringWithLength(3);
		}
		#endregion
	}
}
