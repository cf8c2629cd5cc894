/*
 * Marks an obstacle that kills the snake on contact and chooses how it dies. The static Collide
 * receives the hit collider; if that collider carries a DeathCollider, the component records the
 * snake and contact point, triggers the configured death animation, an optional dead-move fade and
 * its own sound, and then calls every Fx component on the same object. Those components read the
 * stored snake and point back through the properties.
 */
namespace DeathColliders
{
    //
    // Usings
    //

    using DesignPatterns;
    using Cores.Settings;

    using Players;

    using UnityEngine;

    using MovementEffects;

    using Stacks;


    using SmartTagsAndLayers;

    using DeathColliders.Fxs;

    public class DeathCollider : MonoBehaviour 
    {
        //
        // Enumerations
        //

        public enum DeathAnimation { Default, FallIntoWater }

        //
        // Variables
        //
        // private

        private Cores.Settings.Manager settingsManager;

        /// <summary>
        /// Set by Collide just before the Fx components run, so it holds the last snake that hit
        /// this collider.
        /// </summary>
        private Player snake;
        private Vector3 snakeColliderCenter;

        /// <summary>
        /// A value of zero or less skips the fade.
        /// </summary>
        [SerializeField] private float deadMoveFade;

        [SerializeField] private DeathAnimation deathAnimation;

        [SerializeField] private AudioClip audioClip;
        private AudioSource audioSource;

        //
        // Properties
        //
        // public

        public Player Snake { get { return snake; } }
        public Vector3 SnakeColliderCenter { get { return snakeColliderCenter; } }

        //
        // Methods
        //
        // public

        public void Awake ()
        {
            settingsManager = Cores.Settings.Manager.Instance;

            if (audioClip)
            {
                // The AudioSource is created only when a clip is assigned; Collide checks for null
                // before playing.
                audioSource = gameObject.AddComponent<AudioSource>();
                audioSource.clip = audioClip;
                audioSource.volume = Cores.Datas.Sound.DeathVolume;
                audioSource.playOnAwake = false;
            }
        }

        public static void Collide(Collider _collider, Player _snake, Vector3 _snakeColliderPosition)
        {
            DeathCollider deathCollider = _collider.GetComponent<DeathCollider>();
            // Colliders without this component are ignored, so Collide can be called for any hit.
            if (deathCollider)
            {
                deathCollider.snake = _snake;
                deathCollider.snakeColliderCenter = _snakeColliderPosition;

                switch (deathCollider.deathAnimation)
                {
                    case DeathAnimation.Default:
                        deathCollider.snake.PlayerComponentsManager.DeathDefault();
                        break;
                    case DeathAnimation.FallIntoWater:
                        deathCollider.snake.PlayerComponentsManager.DeathFallIntoWater();
                        break;
                }

                if (deathCollider.deadMoveFade > 0.0f) deathCollider.snake.DeadMoveFade(deathCollider.deadMoveFade);

                // Plays only if sound is enabled in settings at the moment of death.
                if (deathCollider.audioSource != null && deathCollider.settingsManager.SoundEnabled) deathCollider.audioSource.Play();

                // Fx components are looked up on each collision, and every attached effect runs.
                Fx[] fxs = deathCollider.GetComponents<Fx>();
                foreach (Fx fx in fxs)  fx.GenerateFx(deathCollider);
            }

        }
    }
}
