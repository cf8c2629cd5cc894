/*
 * Animator variant that jumps straight into the Idle, Run or Death states instead of setting
 * triggers, and ignores eat, power and water-death events.
 */
using UnityEngine;

namespace Players.PlayerComponents
{
    public class PlayerAnimatorUnbrained : PlayerComponent
    {
        Animator animator;

        public new void Awake()
        {
            base.Awake();

            animator = GetComponent<Animator>();
        }

        // Idle/Run
        public override void Idle()
        {
            // Plays on layer 0 from a random normalized time between 0 and 5, so instances start
            // at different points.
            animator.Play("Idle", 0, Random.Range(0.0f, 5.0f));
        }
        public override void Run()
        {
            animator.Play("Run", 0, Random.Range(0.0f, 5.0f));
        }

        // Events
        public override void Eat() { }
        public override void Power() { }

        // Death
        public override void DeathDefault()
        {
            animator.Play("Death", 0, Random.Range(0.0f, 5.0f));
        }
        public override void DeathFallIntoWater() { }
    }
}
