/*
 * Destroys its game object once the attached particle system stops emitting and has no live
 * particles, so each splash cleans itself up.
 */
using UnityEngine;

namespace Planets.Environments.Rains
{
    public class Splash : MonoBehaviour
    {
        private ParticleSystem particleSystem;

        public void Awake()
        {
            particleSystem = GetComponent<ParticleSystem>();
        }

        public void Update()
        {
            if (particleSystem.IsAlive() == false)
            {
                Object.Destroy(gameObject);
            }
        }
    }
}
