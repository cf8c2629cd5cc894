/*
 * Drives the player as it circles the world origin. In the idle, starting and running states it
 * rotates forward around its right axis each frame, steers around its up axis from smoothed
 * controller input, and records its position into a Path capped at size + 8. While running it
 * tests two overlap spheres: a death collider ends the game, otherwise the first food found is
 * eaten, growing size by 2 and raising a manager event. Speed and rotation factors can be faded to
 * new values over time, and after death an optional fade slows forward motion to a stop. Start
 * seeds the path with a trail behind the spawn point before telling the universe the player has
 * loaded.
 */
using Controlers;
using Cores.Games;
using DeathColliders;
using DesignPatterns;
using Foods;
using Planets;
using System.Collections.Generic;
using Universes;
using UnityEngine;
using Manager = Players.PlayerComponents.Manager;
using Time = Cores.Games.Time;

namespace Players
{
    [RequireComponent(typeof(OnPlanetEditor))]
    [DisallowMultipleComponent]
    [SelectionBase]
    public class Player : SingleMonoBehavior<Player>
    {
        // Universe
        Universe universe;
        Controler controler;
        Cores.Game game;
        /// <summary>
        /// Shared component manager; GameStart, GameReset and eating forward to it.
        /// </summary>
        Manager playerComponentsManager;

        // Transform
        Transform m_transform;

        // Power
        Power power;

        // Path
        Path path;
        Skin skin;
        /// <summary>
        /// Starts at the game's PlayerSizeStart, grows by 2 per food and sets the path cap through
        /// PathSizeMax.
        /// </summary>
        int size;
        /// <summary>
        /// Controller steering eased each frame; it scales the rotation around the up axis.
        /// </summary>
        float rotationControl;

        [Header("Movement"), Space]
        [SerializeField]
        float speed = 4;
        [SerializeField]
        float speedRotation = 16;
        [SerializeField]
        float speedHardMode = 8;
        [SerializeField]
        float speedRotationHardMode = 32;
        /// <summary>
        /// Current multiplier on forward speed; the fields after it hold the target, start value,
        /// duration and start time of a fade, and the rotation group mirrors them.
        /// </summary>
        float speedMoveFactor = 1;
        float speedMoveFactorDesired = 1;
        bool speedMoveFactorFade;
        float speedMoveFactorFadeDuration;
        float speedMoveFactorFadeStart;
        float speedMoveFactorFadeTimeStart;
        float speedRotationFactor = 1;
        float speedRotationFactorDesired = 1;
        bool speedRotationFactorFade;
        float speedRotationFactorFadeDuration;
        float speedRotationFactorFadeStart;
        float speedRotationFactorFadeTimeStart;
        /// <summary>
        /// When false, overlapping a death collider still sets inCollision but neither ends the
        /// game nor blocks eating food.
        /// </summary>
        bool collisionActivate = true;

        [Header("Collision Collider (Blue)"), Space]
        [SerializeField]
        float collisionCenter = 0.2f;
        [SerializeField]
        float collisionRadius = 0.45f;
        bool inCollision;

        [Header("Food Collider (Red)"), Space]
        [SerializeField]
        float foodCenter = 0.75f;
        [SerializeField]
        float foodRadius = 0.55f;
        bool deadMoveFade;
        float deadMoveFadeDuration;
        float deadMoveFadeTimeStart;
        /// <summary>
        /// Set when eaten food reports Gift; nothing in this class clears it.
        /// </summary>
        bool giftEated;

        #region Getter

        public Manager PlayerComponentsManager { get { return playerComponentsManager; } }
        public Power Power { get { return power; } }
        public bool HasPower { get { return power != null; } }
        public Path Path { get { return path; } }
        public Skin Skin { get { return skin; } }
        public int Size { get { return size; } }
        public float RotationControl { get { return rotationControl; } }
        public float SpeedMoveFactor { get { return speedMoveFactor; } }
        /// <summary>
        /// Starts a fade from the current factor to the new one over the given duration; Update
        /// carries it out.
        /// </summary>
        public void SpeedMoveFactorDesired(float _speedMoveFactorDesired, float _speedMoveFactorFadeDuration)
        {
            // Move
            speedMoveFactorFade = true;
            speedMoveFactorDesired = _speedMoveFactorDesired;
            speedMoveFactorFadeDuration = _speedMoveFactorFadeDuration;
            // Save vars
            speedMoveFactorFadeStart = speedMoveFactor;
            speedMoveFactorFadeTimeStart = Time.Current;
        }
        public float SpeedRotationFactor { get { return speedRotationFactor; } }
        public void SpeedRotationFactorDesired(float _speedRotationFactorDesired, float _speedRotationFactorFadeDuration)
        {
            // Move
            speedRotationFactorFade = true;
            speedRotationFactorDesired = _speedRotationFactorDesired;
            speedRotationFactorFadeDuration = _speedRotationFactorFadeDuration;
            // Save vars
            speedRotationFactorFadeStart = speedRotationFactor;
            speedRotationFactorFadeTimeStart = Time.Current;
        }
        public void CollisionActivate(bool _collisionActivate) { collisionActivate = _collisionActivate; }
        public bool InCollision { get { return inCollision; } }
        /// <summary>
        /// Death sphere centre, 0.5 up and collisionCenter forward in local space; the food sphere
        /// places foodCenter the same way.
        /// </summary>
        Vector3 collisionCenterPosition { get { return m_transform.TransformPoint(new Vector3(0, 0.5f, collisionCenter)); } }
        public Vector3 CollisionCenterPosition { get { return collisionCenterPosition; } }
        public float CollisionRadius { get { return collisionRadius; } }
        /// <summary>
        /// Starts the after-death glide: forward speed is scaled by a factor that falls linearly
        /// from 1 to 0 over the duration.
        /// </summary>
        public void DeadMoveFade(float _deadMoveFadeDuration)
        {
            deadMoveFade = true;
            deadMoveFadeDuration = _deadMoveFadeDuration;
            deadMoveFadeTimeStart = Time.Current;
        }
        public bool GiftEated { get { return giftEated; } }

        #endregion

        void OnDrawGizmosSelected()
        {
            // Draw collider
            Gizmos.color = Color.blue;
            Gizmos.DrawWireSphere(transform.TransformPoint(new Vector3(0, 0.5f, collisionCenter)), collisionRadius);

            // Draw food
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(transform.TransformPoint(new Vector3(0, 0.5f, foodCenter)), foodRadius);
        }

        // Awake
        new void Awake()
        {
            // Awake
            base.Awake();

            // Singleton
            controler = Singleton<Controler>.Instance;
            game = Singleton<Cores.Game>.Instance;
            playerComponentsManager = Singleton<Manager>.Instance;

            // Get skin
            skin = GetComponent<Skin>();
            // Power may be absent, in which case HasPower is false.
            power = GetComponent<Power>();

            // Get transform
            m_transform = transform;
        }

        // Start
        void Start()
        {
            // Get universe
            universe = SingleMonoBehavior<Universe>.Instance;

            // Set size
            size = game.PlayerSizeStart;

            // Init path
            path = new Path(game.PathMagnitudeSave);
            // The initial trail needs size and universe set first, and must exist before the
            // universe is told the player loaded.
            PathCreateInitial();

            // Info to universe
            universe.PlayerLoaded();
        }

        // Update
        void Update()
        {
            // Movement and path recording run in the idle, starting and running states; collisions
            // are tested only while running.
            if (game.OnStateIdle || game.OnStateOnStart || game.OnStateRun)
            {
                // Factor move
                if (speedMoveFactorFade)
                {
                    // Factor runs from 1 at the fade start to 0 at its end. With start 1, target
                    // 2, a duration of 2 and 0.5 s elapsed it is 0.75, giving 1.25. A zero
                    // duration makes the division infinite or NaN, and both take the else branch
                    // straight to the target.
                    float factor = 1 - (Time.Current - speedMoveFactorFadeTimeStart) / speedMoveFactorFadeDuration;
                    if (factor > 0)
                        speedMoveFactor = Mathf.Lerp(speedMoveFactorDesired, speedMoveFactorFadeStart, factor);
                    else
                    {
                        speedMoveFactor = speedMoveFactorDesired;
                        speedMoveFactorFade = false;
                    }
                }

                // Factor rotation
                if (speedRotationFactorFade)
                {
                    float factor = 1 - (Time.Current - speedRotationFactorFadeTimeStart) / speedRotationFactorFadeDuration;
                    if (factor > 0)
                        speedRotationFactor = Mathf.Lerp(speedRotationFactorDesired, speedRotationFactorFadeStart, factor);
                    else
                    {
                        speedRotationFactor = speedRotationFactorDesired;
                        speedRotationFactorFade = false;
                    }
                }

                // Move auto
                m_transform.RotateAround(Vector3.zero, m_transform.right, (game.HardMode ? speedHardMode : speed) * speedMoveFactor * Time.Delta * 10);
                // Rotation control
                rotationControl = Mathf.Lerp(rotationControl, controler.CharacterRotation(), Time.DeltaPlay * (100 - game.RotationControlInertie) * 0.05f);
                // Rotation move
                m_transform.RotateAround(Vector3.zero, m_transform.up, rotationControl * (game.HardMode ? speedRotationHardMode : speedRotation) * speedRotationFactor * Time.DeltaPlay * 10);
                // Add path
                path.AddPoint(m_transform.position);
                // Forward motion rotates around the origin about the right axis, and steering
                // rotates about the up axis. The steering ease rate is DeltaPlay × (100 −
                // RotationControlInertie) × 0.05, so a value of 80 gives exactly DeltaPlay. After
                // each move the position is recorded and the path is cut back toward PathSizeMax.
                path.RemovePointSize(PathSizeMax());

                // Collision
                if (game.OnStateRun)
                {
                    // Colliders
                    Collider[] collidersDeath = Physics.OverlapSphere(collisionCenterPosition, collisionRadius, SmartTagsAndLayers.Layers.CollisionTrigger.Mask);
                    // Death takes priority: food is handled only when the death branch is not
                    // taken, and only the first collider of each kind is used.
                    Collider[] collidersFood = Physics.OverlapSphere(m_transform.TransformPoint(new Vector3(0, 0.5f, foodCenter)), foodRadius, SmartTagsAndLayers.Layers.FoodTrigger.Mask);

                    // Is inside
                    inCollision = collidersDeath.Length > 0;
                    // Collider on collition
                    if (collisionActivate && inCollision)
                    {
                        // Stop game
                        game.DeathGame();
                        // Die
                        DeathCollider.Collide(collidersDeath[0], this, collisionCenterPosition);
                    }
                    // Collide with Food
                    else if (collidersFood.Length > 0)
                    {
                        // Size
                        size += 2;
                        // Add score
                        game.IncrementScore();
                        // Manage food
                        Food food = collidersFood[0].GetComponent<Food>();
                        food.Eat();
                        // Gift
                        if (food.Gift)
                            giftEated = true;

                        // Event
                        playerComponentsManager.Eat();
                    }
                }
            }

            // Death
            if (game.OnStateOnDeath || game.OnStateDeath)
            {
                // Death move
                if (deadMoveFade)
                {
                    // Info
                    float factor = 1 - (Time.Current - deadMoveFadeTimeStart) / deadMoveFadeDuration;

                    // End
                    if (factor <= 0)
                        deadMoveFade = false;
                    // Move
                    else
                    {
                        // Move
                        m_transform.RotateAround(Vector3.zero, m_transform.right, factor * (game.HardMode ? speedHardMode : speed) * speedMoveFactor * Time.Delta * 10);
                        // Path
                        path.AddPoint(m_transform.position);
                        // No steering after death, but the path keeps recording the slowing
                        // movement.
                        path.RemovePointSize(PathSizeMax());
                    }
                }
            }
        }

        // Path create
        void PathCreateInitial()
        {
            // Need
            List<Vector3> points = new List<Vector3>();
            // Builds positions behind the spawn point, stepping backward around the origin until
            // the summed step lengths reach the path cap.
            float maxSize = PathSizeMax();
            // Each step turns by the angle whose chord on a circle of PlanetRadius equals
            // PathMagnitudeSave, 2·asin(c / 2r): c 0.5 and r 10 give about 2.87°. The negative
            // angle steps against the forward rotation.
            float sizeAdd = 0;

            // Add position
            points.Add(m_transform.position);
            // Size of 1 angle with radius
            float cAngle = 2 * Mathf.Asin(game.PathMagnitudeSave / 2 / universe.PlanetRadius) * Mathf.Rad2Deg;
            // Rotate
            Quaternion rotation = Quaternion.AngleAxis(-cAngle, m_transform.right);
            // Calcul all fake path
            while (sizeAdd < maxSize)
            {
                // Calcul position
                Vector3 position = rotation * points.LastItem();
                // Add
                sizeAdd += (points.LastItem() - position).magnitude;
                // The list is reversed afterwards, so AddPoint receives the oldest position first
                // and ends on the spawn point.
                points.Add(position);
            }

            // Revesrse
            points.Reverse();
            // Add in path
            foreach (var point in points)
                path.AddPoint(point);
        }

        // Max size
        float PathSizeMax()
        {
            // Path cap is 8 beyond the current size, e.g. size 10 keeps 18 units of trail.
            return size + 8;
        }

        public void GameStart() { playerComponentsManager.Run(); }
        public void GameReset() { playerComponentsManager.Idle(); }
    }
}
