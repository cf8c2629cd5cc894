/*
 * Base component that gives every child SpriteRenderer, Graphic and Text, including inactive ones,
 * a single shared glitch material. At random intervals it reseeds that material and then lets a
 * subclass set the glitch parameters.
 */
namespace UiExtentions.Effects.Glitches {
	using UnityEngine;
	using UnityEngine.UI;

	public abstract class Glitch : MonoBehaviour {
		[SerializeField]
		private Vector2 interval = new Vector2(0.08f, 0.24f);
		[SerializeField]
		private bool colored = true;

		private float intervalNextStartAt;

		protected Material material;

		private SpriteRenderer[] spriteRenderers;
		private Graphic[] graphics;
		private Text[] texts;

		public Vector2 Interval {
			get { return interval; }
			set { interval = value; }
		}

		public bool Colored {
			get { return colored; }
			set { colored = value; }
		}

		public void Start() {
			// Update uses material, so Start must have run before it; the shader is found by name.
			material = new Material(Shader.Find("Specials/Glitch"));

			spriteRenderers = GetComponentsInChildren<SpriteRenderer>(true);
			graphics = GetComponentsInChildren<Graphic>(true);
			texts = GetComponentsInChildren<Text>(true);

			foreach (SpriteRenderer spriteRenderer in spriteRenderers) {
				spriteRenderer.material = material;
			}

			foreach (Graphic graphic in graphics) {
				graphic.material = material;
			}

			foreach (Text text in texts) {
				text.material = material;
			}
		}

		public void Update() {
			if (intervalNextStartAt > Time.time) return;

			// With the defaults, the next refresh lands 0.08 to 0.24 seconds later, and every
			// frame before then returns early.
			intervalNextStartAt = Time.time + Random.Range(interval.x, interval.y);
			material.SetFloat("_IntervalRandom", Random.value * 1000.0f);

			material.SetFloat(
				"_Colored", 
				colored ? 1.0f : 0.0f
			);

			UpdateGlitch();
		}

		public void OnDestroy() {
			// The material is created per component in Start, so it is destroyed here with the
			// component.
			Destroy(material);
		}

		protected abstract void UpdateGlitch();
	}
}
