/*
 * Turns the glitch on for one refresh with the given probability, at a random intensity between
 * intensity.x and intensity.y, and otherwise turns it off.
 */
namespace UiExtentions.Effects.Glitches {
	using UnityEngine;

	[AddComponentMenu("Effects/RandomGlitch")]
	public class RandomGlitch : Glitch {
		[SerializeField]
		private float probability = 0.016f;
		[SerializeField]
		private Vector2 intensity = new Vector2(0.16f, 0.32f);

		protected override void UpdateGlitch() {
			// This check runs once per base refresh, not once per frame.
			if(Random.value < probability) {
				material.SetFloat("_Glitch", 1.0f);
				material.SetFloat("_Intensity", Random.Range(intensity.x, intensity.y));
			} else {
				material.SetFloat("_Glitch", 0.0f);
			}
		}
	}
}
