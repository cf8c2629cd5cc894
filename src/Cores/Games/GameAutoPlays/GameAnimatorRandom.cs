/*
 * Fires an animator trigger again and again at random intervals while play is on, counting down
 * with the game clock, so the countdown stops whenever Time.Delta is zero, as it is in pause
 * states.
 */
using Cores.Games;
using UnityEngine;

namespace Cores.Games.GameAutoPlays
{
    public class GameAnimatorRandom : GameAnimator
    {
        [SerializeField]
        private string trigger = string.Empty;
        [SerializeField]
        private Vector2 triggerTimeRandom = new Vector2(4.0f, 8.0f);

        /// <summary>
        /// Time left before the next trigger. Start replaces the -1 placeholder, so the first
        /// trigger also waits a random interval.
        /// </summary>
        private float triggerTime = -1.0f;

        public GameAnimatorRandom() {}

        public new void Start()
        {
            base.Start();

            triggerTime = triggerTimeRandom.Random();
        }

        public void Update()
        {
            if (play)
            {
                triggerTime -= Time.Delta;

                if (triggerTime <= 0.0f)
                {
                    // The timer is rearmed before firing, so each trigger gets a fresh wait from
                    // triggerTimeRandom.
                    triggerTime = triggerTimeRandom.Random();

                    animator.SetTrigger(trigger);
                }
            }
        }
    }
}
