/*
 * After a building is split into pieces, PostSplit frees each piece's rigidbody, blasts it outward
 * and marks it destructed. FixedUpdate then pulls each marked piece toward the world origin and
 * destroys it once it is within explosionRadius.
 */
using UnityEngine;

namespace Planets.Props
{
    public class DestructiveBuildingExplosion : MonoBehaviour
    {
        [SerializeField] private float gravity = 10.0f;
        [SerializeField] private float explosionRadius = 4.0f;

        private bool destructed;
        private Rigidbody rigidbody;

        public void Awake()
        {
            rigidbody = GetComponent<Rigidbody>();
        }

        public void FixedUpdate()
        {
            if (destructed)
            {
                float distance = transform.position.magnitude;

                if (distance < explosionRadius)
                {
                    Object.Destroy(gameObject);
                    return;
                }

                // Pull is the unit direction to the origin times gravity times mass, floored at 1.
                // For example, mass 3 gives a force of 30 with the default gravity.
                rigidbody.AddForce(-transform.position / distance * gravity * Mathf.Max(1.0f, rigidbody.mass));
            }
        }

        public void PostSplit(GameObject[] _gameObjects)
        {
            foreach (GameObject _gameObject in _gameObjects)
            {
                Rigidbody _rigidbody = _gameObject.GetComponent<Rigidbody>();
                DestructiveBuildingExplosion _destructiveBuilding = _gameObject.GetComponent<DestructiveBuildingExplosion>();

                if (_rigidbody)
                {
                    _rigidbody.constraints = RigidbodyConstraints.None;
                    // The blast centre lies explosionRadius from the origin in this object's
                    // direction. VelocityChange applies the same speed whatever a piece's mass.
                    _rigidbody.AddExplosionForce(Random.Range(6.0f, 8.0f), transform.position.normalized * explosionRadius, 20.0f, 0.0f, ForceMode.VelocityChange);
                }

                if (_destructiveBuilding)
                {
                    _destructiveBuilding.destructed = true;
                }
            }
        }
    }
}
