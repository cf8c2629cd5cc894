/*
 * Scales the object uniformly so a mesh of radius meshRadius matches the Universe's PlanetRadius
 * plus extraRadius, once a Universe exists.
 */
using UnityEngine;
using DesignPatterns;
using Universes;

namespace Planets
{
	[MonoBehaviorEditMode(false, true)]
	public class PlanetEditor : MonoBehaviorEditMode
	{
		// Not to change
		[SerializeField] float meshRadius = 1.0f;
		[SerializeField] float extraRadius = 0.0f;
		
		
		// Update planet
		public void Update()
		{
			if (SingleMonoBehavior<Universes.Universe>.Exist() && meshRadius != 0.0f)
			{
				// PlanetRadius 50, extraRadius 0 and meshRadius 0.5 give a scale of 100.
				float radius = (SingleMonoBehavior<Universes.Universe>.Instance.PlanetRadius + extraRadius) / meshRadius;
				
				// Writes only on change, and a zero result is ignored.
				if (transform.localScale.x != radius && radius != 0)
				{
					transform.localScale = Vector3.one * radius;
				}
			}
		}
	}
}
