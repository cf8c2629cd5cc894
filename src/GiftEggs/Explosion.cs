/*
 * Hands split egg pieces to the GiftEgg, then throws each piece that has a Rigidbody away from the
 * egg's explosion center.
 */
using UnityEngine;

namespace GiftEggs
{
	public class Explosion : MonoBehaviour
	{
		[SerializeField]
		private GiftEgg giftEgg;
		
		public void PostSplit(GameObject[] _gameObjects)
		{
			giftEgg.AddPieces(_gameObjects);

			foreach (var gameObject in _gameObjects)
			{
				var rb = gameObject.GetComponent<Rigidbody>();
				if (rb)
				{
					rb.AddExplosionForce(Random.Range(2f, 4f), giftEgg.ExplosionCenter, 20f, 0, ForceMode.VelocityChange);
				}
			}
		}
	}
}
