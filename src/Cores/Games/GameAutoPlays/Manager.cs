/*
 * Keeps every registered auto-play object in step with the game. It pauses them all when the game
 * enters any pause-type state, resumes them when it leaves, and forwards Time.Speed whenever it
 * changes. Changes are sent only on a transition, so objects hear Play, Pause or Speed once per
 * change rather than every frame.
 */
using DesignPatterns;
using UnityEngine;

namespace Cores.Games.GameAutoPlays
{
    [Singleton(true)]
    public class Manager : SingletonManager<Manager, GameAutoPlay>
    {
        private Game game = null;

        private bool play = false;
        private float speed = 0.0f;

        /// <summary>
        /// A new object gets the current play state and cached speed at once. Before the first
        /// Update, that means Pause and speed 0.
        /// </summary>
        public override void AddObject(GameAutoPlay _object) // Overrided
        {
            base.AddObject(_object);

            if (play)
            {
                _object.Play();
            }
            else
            {
                _object.Pause();
            }

            _object.Speed(speed);
        }

        public new void Start() {

            game = Singleton<Game>.Instance;
        }

        public void Update()
        {
            if (play)
            {
                if (game.OnStateOnPause || game.OnStatePause || game.OnStateOnResume || game.OnStateAutoPause)
                {
                    play = false;

                    foreach (var _object in objects)
                    {
                        _object.Pause();
                    }
                }
            }
            else if (!game.OnStateOnPause && !game.OnStatePause && !game.OnStateOnResume && !game.OnStateAutoPause)
            {
                play = true;

                foreach (var _object in objects)
                {
                    _object.Play();
                }
            }

            // The cached speed starts at 0 while Time.Speed starts at 1, so the first frame always
            // pushes 1 to every object.
            if (speed != Time.Speed)
            {
                speed = Time.Speed;

                foreach (var _object in objects)
                {
                    _object.Speed(speed);
                }
            }
        }
    }
}
