/*
 * Cosmetic that swaps the SkinnedMeshRenderer's mesh between meshDefault and meshCosmetic, doing
 * nothing without that renderer.
 */
using UnityEngine;

namespace Players.Cosmetics
{
	public class CosmeticSkinnedMeshSwitch : Cosmetic
	{
		[SerializeField] Mesh meshDefault;
		[SerializeField] Mesh meshCosmetic;
		

		#region Core
		protected override void Activate()
		{
			SkinnedMeshRenderer renderer = GetComponent<SkinnedMeshRenderer>();
			if (renderer)
			{
				// sharedMesh assigns the mesh asset itself, so no per-instance copy is made.
				renderer.sharedMesh = meshCosmetic;
			}
		}

		protected override void Disactivate()
		{
			SkinnedMeshRenderer renderer = GetComponent<SkinnedMeshRenderer>();
			if (renderer)
			{
				renderer.sharedMesh = meshDefault;
			}
		}
		#endregion
	}
}
