/*
 * Keeps this object's particle emitter shape radius at the Universe's PlanetRadius plus
 * extraRadius on each Update, doing nothing until a Universe exists; the ParticleSystem is looked
 * up once and then cached.
 */
using UnityEngine;
using DesignPatterns;
using Universes;

namespace Planets
{
	[MonoBehaviorEditMode(false, true)]
	public class DustEditor : MonoBehaviorEditMode
	{
		[SerializeField] float extraRadius = 0.0f;

		ParticleSystem m_particleSystem;

		public void Update()
		{
			if (SingleMonoBehavior<Universes.Universe>.Exist())
			{
				if (m_particleSystem == null)
				{
					m_particleSystem = GetComponent<ParticleSystem>();
				}

				if (m_particleSystem != null)
				{
					float radius = SingleMonoBehavior<Universes.Universe>.Instance.PlanetRadius + extraRadius;
					ParticleSystem.ShapeModule shape = m_particleSystem.shape;
					
					// A sum of zero leaves the current radius.
					if (radius != 0)
					{
						shape.radius = radius;
					}
				}
			}
		}
	}
}
