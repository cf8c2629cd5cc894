/*
 * Webs share one list and start armed with a chance of percentActivateAtStart percent. Every
 * updateEvery of play time, the first web to update scans from a random index and arms one
 * disarmed web that lies within camAngle of the camera's forward and has no collision or food
 * trigger collider in its box. Arming enables the death collider; Deactivate disables it and can
 * play the explosion and sound.
 */
using System.Collections.Generic;
using UnityEngine;
using Cores.Cameras;
using Cores;
using Cores.Games;
using Cores.Settings;
using Cores.Datas;
using Time = Cores.Games.Time;

namespace Planets.Props
{
	public class Spiderweb : MonoBehaviour
	{
		Manager settingsManager;
		Cam cam;
		
		static List<Spiderweb> spiderwebs = new List<Spiderweb>();		
		
		bool activated = false;
		
		[SerializeField] GameObject spiderWebDeathCollider;
		[SerializeField] ParticleSystem spiderWebExplosion;
		[SerializeField] AudioClip audioClip;
		AudioSource audioSource;


		[SerializeField] float updateEvery = 2.0f;
		[SerializeField] float percentActivateAtStart = 50.0f;
		[SerializeField] Vector2 camAngle = new Vector2(20.0f, 80.0f);

		static float lastUpdate = 0.0f;
		
		public bool Activated => activated;
		

		public void Awake()
		{
			// Add to list
			spiderwebs.AddIfNotContains(this);

			settingsManager = DesignPatterns.Singleton<Manager>.Instance;
			cam = DesignPatterns.Singleton<Cam>.Instance;

			// Sound
			if (audioClip)
			{
				audioSource = gameObject.AddComponent<AudioSource>();
				audioSource.clip = audioClip;
				// The volume is read once here, so later changes to Sound.DeathVolume do not reach
				// this source.
				audioSource.volume = Sound.DeathVolume;
				audioSource.playOnAwake = false;
			}
		}
		
		public void OnDestroy()
		{
			// Remove from list
			spiderwebs.RemoveIfContains(this);
		}

		public void Start()
		{
			// Random.value is in 0..1, so with 50 a value above 0.5 leaves the web disarmed,
			// without effects.
			if (Random.value > percentActivateAtStart / 100f)
			{
				Deactivate(false);
			}
			else
			{
				Activate();
			}
		}
		
		public void Update()
		{
			if (Time.CurrentPlay - lastUpdate > updateEvery)
			{
				lastUpdate = Time.CurrentPlay;
				
				// Choose random other
				int rand = Random.Range(0, spiderwebs.Count);
				
				// With 4 webs and rand 2 the order is 2, 3, 0, 1; if none qualifies, nothing is
				// armed until the next interval.
				for (int i = 0; i < spiderwebs.Count; i++)
				{
					// Take random spiderwebs starting from "rand"
					Spiderweb spiderweb = spiderwebs[(i + rand) % spiderwebs.Count];
					Transform webTransform = spiderweb.transform;
					
					// Activate if not activated, if is around and not detected by the player already (not enter the web)
					if (!spiderweb.activated
						&& camAngle.Contain(Vector3.Angle(cam.transform.forward, webTransform.position))
						&& !Physics.CheckBox(webTransform.TransformPoint(new Vector3(0.0f, 0.5f, 0.0f)), new Vector3(0.5f, 0.5f, 1.0f), webTransform.rotation, SmartTagsAndLayers.Layers.CollisionTrigger.Mask | SmartTagsAndLayers.Layers.FoodTrigger.Mask))
					{
						spiderweb.Activate();
						break;
					}
				}
			}
		}


		// Play or not the explosion animation and sound
		public void Deactivate(bool _anim = true)
		{
			activated = false;
			
			spiderWebDeathCollider.SetActive(false);
			
			if (_anim)
			{
				// Restarts the explosion and its children 0.1 seconds in before playing; the sound
				// plays only if a clip was given and sound is enabled in settings.
				spiderWebExplosion.Simulate(0.1f, true, true);
				spiderWebExplosion.Play(true);
				
				if (audioSource != null && settingsManager.SoundEnabled)
				{
					audioSource.Play();
				}
			}
		}

		public void Activate()
		{
			activated = true;
			spiderWebDeathCollider.SetActive(true);
		}
	}
}
