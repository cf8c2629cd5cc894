/*
 * Base for objects that react to player modes and events; each registers itself with the shared
 * Manager in Start and unregisters when destroyed.
 */
using DesignPatterns;
using UnityEngine;

namespace Players.PlayerComponents
{
    public abstract class PlayerComponent : MonoBehaviour
    {
        Manager manager;

        // State
        public abstract void Idle();
        public abstract void Run();
        public abstract void DeathDefault();
        public abstract void DeathFallIntoWater();

        // Events
        public abstract void Eat();
        public abstract void Power();

        // Awake
        public void Awake()
        {
            // Subclasses hide Awake with new and must call base.Awake; otherwise manager stays
            // null and Start throws.
            manager = Singleton<Manager>.Instance;
        }
        #region No using Start() to ensure player is instanciate
        public void Start()
        {
            // Add object
            manager.AddObject(this);
        }
        public void OnDestroy()
        {
            // Remove object
            if (manager != null)
                manager.RemoveObject(this);
        }
        #endregion
    }
}
