using UnityEngine;

using Cores;
using Universes;

namespace Foods.Specials
{
	/// <summary>
	/// Swims over the planet surface, alternating between moving forward and turning in place, and
	/// turns whenever the path ahead is blocked or a random roll forces it.
	/// </summary>
	public class Fish : MonoBehaviour
	{
		private enum States
		{
			Go, Turn
		}


		private Transform m_transform;

		private States state;

		[SerializeField]
		private float factorMove = 5f;

		private float angleMove = 5f;

		[SerializeField]
		private float radiusMove = 1f;

		[SerializeField]
		private float speed = 1f;

		[SerializeField]
		private float maxTimeMove = 1f;

		[SerializeField]
		private float speedRotation = 1f;

		[SerializeField]
		private Vector2 timeRotationRange = Vector2.zero;

		[SerializeField, Range(0f, 1f)]
		private float forceRotationRandom = 0.2f;


		private Vector3 positionToGo = Vector3.zero;

		private float timeMove = 1f;

		private int rotationDirection = 1;

		private float timeRotation = 1f;


		public void OnDrawGizmosSelected()
		{
			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere(transform.TransformPoint(0f, 0f, factorMove), radiusMove);
		}

		public void Awake()
		{
			m_transform = transform;
		}

		public void Start()
		{
			var universeRadius = Universe.Instance.PlanetRadius;
			// The planet angle that matches an arc of factorMove at this radius. With factorMove 5
			// and radius 5, that is 45 degrees per leg.
			angleMove = Mathf.Atan(factorMove / universeRadius) * Mathf.Rad2Deg;
		}

		public void OnEnable()
		{
			RandomRotationDirection();
			// The state is chosen again each time the fish is enabled, so a pooled fish does not
			// resume an old leg.
			ChangeState();
		}

		public void Update()
		{
			switch (state)
			{
				case States.Go:
					// On vérifie que le temps de déplacement avant virage n'est pas atteint ou qu'on n'a pas atteint la position voulu
					if (timeMove > 0f && (m_transform.position - positionToGo).sqrMagnitude > 0.25f)
					{
						timeMove -= Cores.Games.Time.Delta;
						m_transform.RotateAround(Vector3.zero, transform.right, speed * Cores.Games.Time.Delta * 10f);
					}
					else
					{
						RandomRotationDirection();
						ChangeState();
					}
					break;

				case States.Turn:
					if (timeRotation > 0f)
					{
						timeRotation -= Cores.Games.Time.Delta;
						m_transform.RotateAround(Vector3.zero, transform.up, rotationDirection * speedRotation * Cores.Games.Time.Delta * 10f);
					}
					else
					{
						ChangeState();
					}
					break;
			}
		}


		// Défini la direction aléatoire du poisson
		private void RandomRotationDirection()
		{
			rotationDirection = (Random.value > 0.5f) ? 1 : -1;
		}

		// Défini le changement d'état du poisson
		private void ChangeState()
		{
			// On défini les variables de position à regarder
			var scaleMoveRotation = Quaternion.AngleAxis(angleMove, transform.right);
			var nextPosition = scaleMoveRotation * m_transform.position;

			// forceRotationRandom is the chance of turning even when the way ahead is clear, so
			// the paths do not stay straight.
			var forceRotation = (Random.value > forceRotationRandom) ? false : true;

			// On vérifie si la prochaine cible n'est pas blocqué (nourriture ou piège)
			if (!forceRotation && !Physics.CheckSphere(nextPosition, radiusMove, SmartTagsAndLayers.Layers.FoodTrigger.Mask | SmartTagsAndLayers.Layers.CollisionTrigger.Mask))
			{
				// Si le chemin est sans encombre, on défini la nouvelle direction
				timeMove = maxTimeMove;

				positionToGo = nextPosition;
				state = States.Go;
			}
			else
			{
				// Si le chemin n'est pas sans encombre, on défini la rotation
				timeRotation = timeRotationRange.Random();

				state = States.Turn;
			}
		}
	}
}
