/*
 * A reusable food item the snake eats. Reset leaves it inactive and Waiting, which Available
 * reports; Initialize places and activates it as InGame with its collider on. Eat switches it to
 * Eaten, plays the animation and sound, notifies the food manager, and after eatedTime seconds
 * restores the eaten model's local position and returns it to Waiting, inactive. While it is
 * Eaten, LateUpdate pulls the model toward the player each frame. Gifted instead shows it as a
 * fixed display on the egg layer with no collision, and Start then skips Reset.
 */
namespace Foods
{
    //
    // Usings
    //

    using DesignPatterns;

    using Cores;
    using Cores.Settings;

    using Players;

    using UnityEngine;
    using Cores.Games;

    using System.Collections.Generic;

    using MovementEffects;

    using SmartTagsAndLayers;


    public class Food : MonoBehaviour
    {
        //
        // Enumerations
        //

        private enum States { Waiting, InGame, Eaten, Gift }

        //
        // Variables
        //
        // private

        private Cores.Game game;
        private Cores.Settings.Manager settingsManager;

        [SerializeField] private bool gift;

        [SerializeField] private GameObject eatObject;
        private Transform eatObjectTransform;
        private Vector3 eatObjectPositionDefault;

        /// <summary>
        /// Assigned in Start, and Eat uses it, so Eat must not run before Start.
        /// </summary>
        private Manager manager;

        private Animator animator;
        private Collider collider;

        [SerializeField] private float eatedTime = 1.0f;

        /// <summary>
        /// Starts as Waiting, the first enum value.
        /// </summary>
        private States state;
        
        private Transform transformBuffer;
        private Transform playerTransform;

        [SerializeField] private List<AudioClip> audioClips = new List<AudioClip>();
        private AudioSource audioSource;

        //
        // Properties
        //
        // public

        public bool Gift { get { return gift; } }

        //
        // Methods
        //
        // public

        public void Awake()
        {
            game = Game.Instance;
            settingsManager = Cores.Settings.Manager.Instance;

            animator = GetComponent<Animator>();
            collider = GetComponent<Collider>();

            transformBuffer = transform;

            if (eatObject)
            {
                eatObjectTransform = eatObject.transform;
                // Local position captured once, restored after each eat animation.
                eatObjectPositionDefault = eatObjectTransform.localPosition;
            }

            // The player singleton must exist when food wakes, because its transform is cached
            // here.
            playerTransform = Player.Instance.transform;

            if (audioClips.Count > 0)
            {
                audioSource = gameObject.AddComponent<AudioSource>();
                // One clip is chosen per food object in Awake and reused for every eat.
                audioSource.clip = audioClips.Random();
                audioSource.volume = Cores.Datas.Sound.EatVolume;
                audioSource.playOnAwake = false;
            }

        }

        public void Start()
        {
            manager = Manager.Instance;

            // Food gifted before Start keeps its gift state instead of being hidden.
            if (state != States.Gift) Reset();
        }

        public void LateUpdate()
        {
            // Moves only while Eaten, during the run state, with both a player and an eat object
            // present.
            if (state == States.Eaten && Player.Exist() && eatObject && game.OnStateRun)
            {
                Vector3 arrivalPosition = playerTransform.position;
                Vector3 eatTransformPosition = eatObjectTransform.position;

                // The target is the player position plus the offset's projection on the player's
                // forward axis, so the model slides onto the player's line of travel while keeping
                // its distance along it.
                Vector3 followVector = eatTransformPosition - arrivalPosition; 
                Vector3 projectVector = Vector3.Project(followVector, playerTransform.forward);

                // The Slerp fraction is play delta times 75 and clamps at 1, e.g. a delta of 0.01
                // moves 75% of the way, and a delta of 0.014 or more snaps to the target.
                eatObjectTransform.position = Vector3.Slerp(eatTransformPosition, arrivalPosition + projectVector, Cores.Games.Time.DeltaPlay * 75.0f);
            }
            
        }

        public bool Available()
        {
            return state == States.Waiting;
        }

        public void Eat()
        {
            state = States.Eaten;

            animator.SetTrigger("Eat");
            // Turned off at once so the same item cannot be eaten twice before it is recycled.
            collider.enabled = false;

            if (audioSource != null && settingsManager.SoundEnabled)
                audioSource.PlayDelayed(0.05f);

            manager.FoodEaten();

            Timing.RunCoroutine(EatedEnumerator());
        }

        private IEnumerator<float> EatedEnumerator()
        {
            yield return Timing.WaitForSeconds(eatedTime);

            Eated();
        }

        private void Eated()
        {
            // Restores the local position captured in Awake, because LateUpdate moved the model in
            // world space.
            if (eatObject) eatObjectTransform.localPosition = eatObjectPositionDefault;

            // The Reset trigger is set before the object is deactivated.
            animator.SetTrigger("Reset");

            Reset();
        }

        private void Reset()
        {
            state = States.Waiting;
            gameObject.SetActive(false);
        }

        public void Gifted()
        {
            state = States.Gift;

            gameObject.SetActive(true);

            collider.enabled = false;

            // A gift uses a fixed world pose and unit scale, and its collider stays off so it is
            // never eaten.
            transform.position = new Vector3(0, -0.4f, 0);
            transform.rotation = Quaternion.identity;
            transform.localScale = Vector3.one;

            gameObject.ChangeLayers(Layers.Egg.Get);
        }

        public void Initialize(Vector3 _position, Quaternion _rotation)
        {
            state = States.InGame;

            gameObject.SetActive(true);
            collider.enabled = true;

            // Uses the transform cached in Awake; the object is placed after it is activated.
            transformBuffer.position = _position;
            transformBuffer.rotation = _rotation;
        }
    }
}
