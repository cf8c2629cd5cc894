/*
 * Cosmetic that sets the ParticleSystem's start colour to colorCosmetic or colorDefault.
 */
using UnityEngine;

namespace Players.Cosmetics
{
	public class CosmeticParticleColor : Cosmetic
	{
		[SerializeField] Color colorDefault;
		[SerializeField] Color colorCosmetic;


		#region Core
		protected override void Activate()
		{
			ParticleSystem m_particleSystem = GetComponent<ParticleSystem>();
			// MainModule writes through to the system; the start colour applies to particles
			// emitted afterwards, and a ParticleSystem must be present.
			ParticleSystem.MainModule mainModule = m_particleSystem.main;

			mainModule.startColor = colorCosmetic;
		}

		protected override void Disactivate()
		{
			ParticleSystem m_particleSystem = GetComponent<ParticleSystem>();
			ParticleSystem.MainModule mainModule = m_particleSystem.main;

			mainModule.startColor = colorDefault;
		}
		#endregion
	}
}
