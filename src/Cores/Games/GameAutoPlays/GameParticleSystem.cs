/*
 * Drives a ParticleSystem by hand with the game clock, so particles follow the game speed and
 * freeze during pauses.
 */
using Cores.Games;
using UnityEngine;

namespace Cores.Games.GameAutoPlays
{
    public class GameParticleSystem : GameAutoPlay
    {
        private ParticleSystem particleSystem = null;

        public void Awake()
        {
            base.Awake();

            particleSystem = GetComponent<ParticleSystem>();
        }

        public void Update()
        {
            particleSystem.Simulate(Time.Delta, true, false);
        }

        protected override void AbstractPlay()
        {
            particleSystem.Play();
        }

        protected override void AbstractPause()
        {
            particleSystem.Pause();
        }

        /// <summary>
        /// Empty on purpose: Update steps the system with Time.Delta, which already includes the
        /// speed and is zero while paused.
        /// </summary>
        protected override void AbstractSpeed(float _speed) {}
    }
}
