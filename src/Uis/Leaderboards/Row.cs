/*
 * Initialize shows the score and a blank name until ScoreLoaded copies the profile's name and
 * picture; InitializeEmpty shows dashes; Dispose passes on to the held Score, if any.
 */
using Cores.Socials;
using UnityEngine;
using UnityEngine.UI;

namespace Uis.Leaderboards
{
	/// <summary>
	/// One leaderboard line: the score at once, the player's name and picture once the profile has
	/// loaded.
	/// </summary>
	public class Row : MonoBehaviour
	{
		[SerializeField]
		private Text nameText;
		[SerializeField]
		private Text scoreText;
		[SerializeField]
		private Image picture;

		private Score score;

		public void Initialize(Leaderboard _leaderboard, Score _score)
		{
			score = _score;
			Attach(_leaderboard);

			nameText.text = string.Empty;
			scoreText.text = score.score.ToString();
		}

		public void InitializeEmpty(Leaderboard _leaderboard)
		{
			Attach(_leaderboard);

			nameText.text = "-";
			scoreText.text = "-";
		}

		public void ScoreLoaded()
		{
			nameText.text = score.facebookpublicprofil.name;
			picture.sprite = score.facebookpublicprofil.pictureSprite;
		}

		public void Dispose()
		{
			if (score != null)
				score.Dispose();
		}

		private void Attach(Leaderboard _leaderboard)
		{
			transform.SetParent(_leaderboard.transform);
			// SetParent keeps the world scale by default, so the local scale is reset to match the
			// leaderboard's.
			transform.localScale = Vector3.one;
		}
	}
}
