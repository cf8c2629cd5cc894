/*
 * Shows a prefix of a Text's original string whose length follows progression, so animating
 * progression from 0 to 1 types the string out.
 */
namespace UiExtentions.Effects.Texts {
	using UnityEngine;
	using UnityEngine.UI;

	[AddComponentMenu("Effects/Typing")]
	public class Typing : MonoBehaviour {
		[SerializeField]
		private float progression;

		private string textToType;

		private Text text;
		private float bufferProgression;

		/// <summary>
		/// Setting this does not change the shown text until progression next changes.
		/// </summary>
		public string TextToType {
			get { return textToType; }
			set { textToType = value; }
		}

		public void Awake() {
			text = GetComponent<Text>();
			// Without a Text, the component disables itself so that Update never runs.
			if(!text) {
				enabled = false;
				return;
			}

			textToType = text.text;

			TypeProgression();
		}

		public void Update() {
			if(progression != bufferProgression) {
				TypeProgression();
			}
		}

		private void TypeProgression() {
			bufferProgression = progression;
			// Just increase a segment of displayed text by progression
			int endIndex = Mathf.RoundToInt(Mathf.Clamp01(progression) * textToType.Length);
			text.text = textToType.Substring(0, endIndex);
		}
	}
}
