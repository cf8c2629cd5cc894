/*
 * Keeps the rain emitter on the camera's position and rotation outside the Death and PictureDeath
 * modes, and spawns a Splash at each point where its particles hit something.
 */
using System.Collections.Generic;
using UnityEngine;

// Simulate parallax
namespace Planets.Environments.Rains
{
	public class Rain : MonoBehaviour
	{
		Cores.Cameras.Cam cam;
		
		[SerializeField] Splash splash;
		ParticleSystem particleSystem;
		/// <summary>
		/// Reused buffer that GetCollisionEvents refills on each collision callback.
		/// </summary>
		List<ParticleCollisionEvent> particleCollisionEvents = new List<ParticleCollisionEvent>();
		
		public void Awake()
		{
			cam = DesignPatterns.Singleton<Cores.Cameras.Cam>.Instance;
			particleSystem = GetComponent<ParticleSystem>();
		}
		
		public void LateUpdate()
		{
			if (cam.Mode != Cores.Cameras.Cam.Modes.Death && cam.Mode != Cores.Cameras.Cam.Modes.PictureDeath)
			{
				transform.position = cam.transform.position;
				transform.rotation = cam.transform.rotation;
			}
		}
		
		
		/// <summary>
		/// The parameter is the object hit, and it hides the component's own gameObject property.
		/// </summary>
		public void OnParticleCollision(GameObject gameObject)
		{
			if (particleSystem != null)
			{
				ParticlePhysicsExtensions.GetCollisionEvents(particleSystem, gameObject, particleCollisionEvents);
				
				foreach (ParticleCollisionEvent particleCollisionEvent in particleCollisionEvents)
				{
					// The splash's forward axis points along the hit point's direction from the
					// world origin.
					Instantiate(splash, particleCollisionEvent.intersection, Quaternion.FromToRotation(Vector3.forward, particleCollisionEvent.intersection));
				}
			}
		}
	}
}
