/*
 * Boxes share one list, and during the run state any box's Update may activate one random inactive
 * box once enough play time has passed, the wait read from activationCurve at the fraction already
 * active. An active box falls from a random height above its rest height at a random speed, lands
 * with its fx and a "Ground" trigger, and a coroutine hides it once the camera angle to it falls
 * inside deactivateCamAngle.
 */
using System.Collections.Generic;
using UnityEngine;
using MovementEffects;
using Cores.Cameras;
using System.Linq;
using DesignPatterns;
using Cores.Games;
using Cores;
using Cores.Settings;
using Cores.Datas;
using Time = Cores.Games.Time;

namespace Planets.Props
{
	public class FallingBox : MonoBehaviour
	{
		Manager settingsManager;
		Cam cam;
		Game game;
		
		static List<FallingBox> fallingBoxes = new List<FallingBox>();

		static int boxActivated = 0;
		bool activated = false;
		bool deactivated = false;

		[SerializeField] GameObject box;
		Transform boxTransform;
		[SerializeField] Animator boxAnimator;
		
		[SerializeField] GameObject fx;

		[SerializeField] Vector2 fxCamAngle = new Vector2(80.0f, 180.0f);
		[SerializeField] Vector2 fallingHeight = new Vector2(8.0f, 12.0f);

		[SerializeField]
		Vector2 fallingSpeed = new Vector2(1.5f, 3.0f);
		
		[SerializeField] AnimationCurve activationCurve;
		[SerializeField] Vector2 deactivateCamAngle = new Vector2(20.0f, 80.0f);
		[SerializeField] float deactivateDelta = 1.0f;

		Vector3 localPositionBuffer = Vector3.zero;
		float startHeight = 1.0f;
		float speed = 2.0f;
		
		static float lastUpdate = 0.0f;
		
		CoroutineHandle coroutineHandle;

		
		public void Awake()
		{
			// Add to list
			fallingBoxes.AddIfNotContains(this);

			settingsManager = DesignPatterns.Singleton<Manager>.Instance;
			
			cam = DesignPatterns.Singleton<Cam>.Instance;
			game = DesignPatterns.Singleton<Cores.Game>.Instance;
			
			boxTransform = box.transform;
			localPositionBuffer = boxTransform.localPosition;
			startHeight = localPositionBuffer.y;
			
			// Each new instance zeroes the shared active count, which assumes no box is active
			// when boxes are created.
			boxActivated = 0;
			
			box.SetActive(false);
			fx.SetActive(false);
		}
		
		public void OnDestroy()
		{
			// Remove from list
			fallingBoxes.RemoveIfContains(this);

			Timing.KillCoroutines(coroutineHandle);
		}


		public void Update()
		{
			if (game.OnStateRun)
			{
				int fallingBoxesCount = fallingBoxes.Count;
				
				// Activate
				if (boxActivated < fallingBoxesCount && lastUpdate + activationCurve.Evaluate((float)boxActivated/fallingBoxesCount) < Time.CurrentPlay)
				{
					// Resetting the shared time here makes the other boxes' checks this frame
					// fail, for a curve value of zero or more.
					lastUpdate = Time.CurrentPlay;
					
					// Choose random other
					int rand = Random.Range(0, fallingBoxesCount);
					
					// The scan starts at rand and wraps, so with 5 boxes and rand 3 it tries 3, 4,
					// 0, 1, 2 and activates the first inactive one.
					for (int i = 0; i < fallingBoxesCount; i++)
					{
						int index = i + rand;
						if (index >= fallingBoxesCount)
						{
							index -= fallingBoxesCount;
						}
						
						if (!fallingBoxes[index].activated)
						{
							fallingBoxes[index].Activate();
							break;
						}
					}
				}
				
				// Move
				if (activated)
				{
					if (boxTransform.localPosition.y > startHeight)
					{
						localPositionBuffer.y = boxTransform.localPosition.y - speed * Time.DeltaPlayReal;
						boxTransform.localPosition = localPositionBuffer;
					}
					else if (!deactivated)
					{
						Deactivate();
					}
				}
			}
		}

		void Activate()
		{
			boxActivated++;
			activated = true;
			deactivated = false;
			
			box.SetActive(true);
			fx.SetActive(false);

			localPositionBuffer.y = startHeight + fallingHeight.Random();
			boxTransform.localPosition = localPositionBuffer;
			speed = fallingSpeed.Random();
			
			boxAnimator.SetTrigger("Fall");
		}

		void Deactivate()
		{
			deactivated = true;
			fx.SetActive(true);
			
			// Handle kept so OnDestroy can stop the coroutine.
			coroutineHandle = Timing.RunCoroutine(DeactivateCoroutine());
			boxAnimator.SetTrigger("Ground");
		}

		IEnumerator<float> DeactivateCoroutine()
		{
			while (activated)
			{
				yield return Timing.WaitForSeconds(deactivateDelta);
				
				// The angle is between camera forward and the box's position from the world
				// origin; it is checked only after each wait, so a landed box stays at least
				// deactivateDelta seconds.
				if (game.OnStateRun && deactivateCamAngle.Contain(Vector3.Angle(cam.transform.forward, boxTransform.position)))
				{
					boxActivated--;
					activated = false;
					box.SetActive(false);
				}
			}
		}
	}
}
