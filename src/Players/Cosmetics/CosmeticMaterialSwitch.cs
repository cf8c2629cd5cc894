/*
 * Cosmetic that swaps the Renderer's material between materialDefault and materialCosmetic, doing
 * nothing when the object has no Renderer.
 */
using UnityEngine;

namespace Players.Cosmetics
{
	public class CosmeticMaterialSwitch : Cosmetic
	{
		[SerializeField] Material materialDefault;
		[SerializeField] Material materialCosmetic;


		#region Core
		protected override void Activate()
		{
			// Looked up on each call rather than cached.
			Renderer renderer = GetComponent<Renderer>();
			if (renderer)
			{
				renderer.material = materialCosmetic;
			}
		}

		protected override void Disactivate()
		{
			Renderer renderer = GetComponent<Renderer>();
			if (renderer)
			{
				renderer.material = materialDefault;
			}
		}
		#endregion
	}
}
