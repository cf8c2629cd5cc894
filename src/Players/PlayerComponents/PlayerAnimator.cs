/*
 * Maps each player mode and event onto an Animator trigger.
 */
using UnityEngine;

namespace Players.PlayerComponents
{
    public class PlayerAnimator : PlayerComponent
    {
        Animator animator;

        // New
        new void Awake()
        {
            base.Awake();

            // Awake calls base.Awake first so that registration with the manager still happens.
            animator = GetComponent<Animator>();
        }

        // Idle/Run
        public override void Idle() { animator.SetTrigger("Idle"); }
        public override void Run() { animator.SetTrigger("Run"); }

        // Events
        public override void Eat() { animator.SetTrigger("Eat"); }
        public override void Power() { animator.SetTrigger("Power"); }

        // Death
        public override void DeathDefault()
        {
            // Both death modes set the shared Death trigger plus a mode-specific one in the same
            // call.
            animator.SetTrigger("Death");
            animator.SetTrigger("DeathDefault");
        }
        public override void DeathFallIntoWater()
        {
            animator.SetTrigger("Death");
            animator.SetTrigger("DeathFallIntoWater");
        }
    }
}
