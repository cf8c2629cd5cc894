/*
 * Checks near the prop are staggered: each instance runs one box check every detectionEachFrame
 * plus one counted LateUpdates, offset by its creation order, and move keeps the last result until
 * the next check.
 */
using UnityEngine;
using Cores.Games;
using Time = Cores.Games.Time;

// Rotate around the planet center while nothing is detected around it
namespace Planets.Props
{
	public class Bark : MonoBehaviour
	{
		Cores.Game game;
		
		[SerializeField] Vector3 rotationAxis;
		[SerializeField] Vector3 detectionCenter;
		[SerializeField] Vector3 detectionHalfSize;
		[SerializeField] float rotationSpeed = 1.0f;
		[SerializeField] int detectionEachFrame = 5;
		
		/// <summary>
		/// Live instance count, used to give each new one a different starting countdown.
		/// </summary>
		static int numberOfBarks = 0;
		int detectionIn = 0;

		bool move = false;
		Transform m_transform;
		

		public void Awake()
		{
			game = DesignPatterns.Singleton<Cores.Game>.Instance;

			m_transform = transform;
			
			// The third Bark starts at 2, checks on its third counted frame, then every 6 with the
			// default of 5.
			detectionIn = numberOfBarks;
			numberOfBarks++;
		}

		public void OnDestroy()
		{
			numberOfBarks--;
		}

		public void Update()
		{
			if (game.OnStateRun && move)
			{
				m_transform.RotateAround(Vector3.zero, rotationAxis, rotationSpeed * Time.Delta * 10.0f);
			}
		}

		public void LateUpdate()
		{
			// Frames where Foods.Manager reports food eaten are not counted.
			if (game.OnStateRun && !DesignPatterns.SingleMonoBehavior<Foods.Manager>.Instance.LastFoodEatenOnThisFrame)
			{
				detectionIn--;
				if (detectionIn < 0)
				{
					detectionIn = detectionEachFrame;
					
					// Check if player is around
					if (Physics.CheckBox(m_transform.TransformPoint(detectionCenter), detectionHalfSize, m_transform.rotation, SmartTagsAndLayers.Layers.CollisionTrigger.Mask | SmartTagsAndLayers.Layers.FoodTrigger.Mask))
					{
						move = false;
					}
					else
					{
						move = true;
					}
				}
			}
		}
	}
}
