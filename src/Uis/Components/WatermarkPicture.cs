using System.Collections.Generic;
using MovementEffects;
using UnityEngine;
using UnityEngine.UI;

namespace Uis.Components
{
	/// <summary>
	/// The polaroid frame laid over a snapshot: a pause frame, or a death frame with the score and a
	/// new-best mark; hidden until the picture is taken.
	/// </summary>
	public class WatermarkPicture : MonoBehaviour
	{
		[SerializeField]
		private CanvasGroup canvasGroup;
		[SerializeField]
		private GameObject polaroidPause;
		[SerializeField]
		private GameObject polaroidDeath;
		[SerializeField]
		private Text scoreText;
		[SerializeField]
		private GameObject newBest;

		private CoroutineHandle fade;

		public void PolaroidPause()
		{
			polaroidPause.SetActive(true);
			polaroidDeath.SetActive(false);
		}

		public void PolaroidDeath(int _score, bool _newBest)
		{
			polaroidPause.SetActive(false);
			polaroidDeath.SetActive(true);
			scoreText.text = _score.ToStringWithLength(3);
			newBest.SetActive(_newBest);
		}

		public void Enable(float _fadeTime)
		{
			gameObject.SetActive(true);
			Timing.KillCoroutines(fade);
			fade = Timing.RunCoroutine(Fade(_fadeTime).CancelWith(gameObject));
		}

		public void Disable()
		{
			Timing.KillCoroutines(fade);
			canvasGroup.alpha = 0;
			gameObject.SetActive(false);
		}

		private IEnumerator<float> Fade(float _fadeTime)
		{
			float start = Time.time;
			while (Time.time < start + _fadeTime)
			{
				canvasGroup.alpha = (Time.time - start) / _fadeTime;
				yield return Timing.WaitForOneFrame;
			}
			canvasGroup.alpha = 1;
		}
	}
}
