using UnityEngine;
using DesignPatterns;

namespace Cores.Games.GameAutoPlays
{
    /// <summary>
    /// Autoplay that pauses by disabling the Animator and controls speed through Animator.speed; it
    /// expects an Animator on the same object.
    /// </summary>
    public class GameAnimator : GameAutoPlay
    {
        // Animator
        protected Animator animator;

        /// <summary>
        /// Au démarrage
        /// </summary>
        public void Awake()
        {
            // Fonction mère
            base.Awake();

            // On récupère l'animator
            animator = GetComponent<Animator>();
        }

        /// <summary>
        /// Fonction de jeu
        /// </summary>
        protected override void AbstractPlay()
        {
            // Activation de l'animator
            animator.enabled = true;
        }

        /// <summary>
        /// Fonction de pause
        /// </summary>
        protected override void AbstractPause()
        {
            // Désactivation de l'animator
            animator.enabled = false;
        }

        /// <summary>
        /// Fonction d'accélération ou déccelération de l'animator
        /// </summary>
        /// <param name="_speed">Vitesse</param>
        protected override void AbstractSpeed(float _speed)
        {
            // On change la vitesse
            animator.speed = _speed;
        }
    }
}
