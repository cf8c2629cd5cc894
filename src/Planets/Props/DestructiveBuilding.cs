using UnityEngine;

namespace Planets.Props
{
	/*
	 * Used on the buildings that be explode by the AnimationExplosable script
	 * Active or desactive the intact building and the exploded building
	 */
	public class DestructiveBuilding : MonoBehaviour
	{
		bool destructed = false;
		
		new Collider collider;
		[SerializeField] GameObject intactBuilding;
		[SerializeField] GameObject destructiveBuilding;
		
		
		public void Awake()
		{
			collider = GetComponent<Collider>();
		}

		public void Start()
		{
			// Hidden in Start so the exploded version is off even if it was left active in the
			// scene.
			destructiveBuilding.SetActive(false);
		}
		
		
		#region Core
		// Desactive intact building and active destroyed building
		public void Destruct(Vector3 _collisionPoint)
		{
			// Guard makes repeated hits do nothing after the first.
			if (!destructed)
			{
				destructed = true;
				
				// Collider is turned off so the destroyed building no longer blocks or triggers.
				collider.enabled = false;
				intactBuilding.SetActive(false);
				destructiveBuilding.SetActive(true);
			}
		}
		#endregion
	}
}
