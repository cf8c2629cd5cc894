/*
 * Lets other code switch the glitch on or off and set a fixed intensity through properties.
 * Changes take effect at the base class's next interval refresh.
 */
namespace UiExtentions.Effects.Glitches {
	using UnityEngine;

	[AddComponentMenu("Effects/ScriptedGlitch")]
	public class ScriptedGlitch : Glitch {
		[SerializeField]
		private bool glitch;
		[SerializeField]
		private float intensity = 0.08f;

		public bool Glitch {
			get { return glitch; }
			set { glitch = value; }
		}

		public float Intensity {
			get { return intensity; }
			set { intensity = value; }
		}

		protected override void UpdateGlitch() {
			if(glitch) {
				material.SetFloat("_Glitch", 1.0f);
				material.SetFloat("_Intensity", intensity);
			} else {
				material.SetFloat("_Glitch", 0.0f);
			}
		}
	}
}
