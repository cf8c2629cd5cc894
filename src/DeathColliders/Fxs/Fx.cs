/*
 * Base class for death effects that show a prefab when the snake dies on a DeathCollider. Start
 * instantiates the prefab once as an inactive child. GenerateFx stores the collider, waits
 * timeDelay seconds if that is non-zero, asks the subclass for a position and rotation, then
 * activates and places the instance and hides it again after timeToDestroy seconds. The same
 * instance is reused for every death and is only hidden, not destroyed, by this class.
 */
namespace DeathColliders.Fxs
{
    //
    // Usings
    //

    using UnityEngine;

    using MovementEffects;

    using System.Collections.Generic;

    using Stacks;
    using SmartTagsAndLayers;

    [RequireComponent(typeof(DeathCollider))]
    abstract public class Fx : MonoBehaviour
    {
        //
        // Variables
        //
        // protected

        protected DeathCollider deathCollider;

        //
        // Variables
        //
        // serialize

        [SerializeField] protected GameObject FxGameObject;

        [SerializeField] protected float timeDelay;

        /// <summary>
        /// The instance is deactivated after this many seconds, not destroyed.
        /// </summary>
        [SerializeField] protected float timeToDestroy = 5.0f;

        //
        // Variables
        //
        // protected

        protected GameObject instancedGameObject;
        protected Transform instancedGameObjectTransform;

        //
        // Methods
        //
        // public

        public void Start()
        {
            instancedGameObject = Instantiate(FxGameObject, transform);
            instancedGameObjectTransform = instancedGameObject.transform;

            instancedGameObject.SetActive(false);
        }

        public void GenerateFx (DeathCollider _deathCollider)
        {
            deathCollider = _deathCollider;

            // Exactly zero generates in the same frame; any other value goes through the delay
            // coroutine.
            if (timeDelay == 0.0f) Generate();
            else Timing.RunCoroutine(GenerateDelay(timeDelay));
        }

        protected IEnumerator<float> GenerateDelay(float _time)
        {
            yield return Timing.WaitForSeconds(_time);

            Generate();
        }

        //
        // Methods
        //
        // private

        private void Generate()
        {
            Vector3 position;
            Quaternion rotation;
            PositionAndRotationGeneration(out position, out rotation);

            // Activated first, then placed using world-space position and rotation.
            instancedGameObject.SetActive(true);

            instancedGameObjectTransform.position = position;
            instancedGameObjectTransform.rotation = rotation;

            Timing.RunCoroutine(DeactivateDelay(timeToDestroy));
        }

        protected IEnumerator<float> DeactivateDelay(float _time)
        {
            yield return Timing.WaitForSeconds(_time);

            // The null check covers an instance destroyed during the wait, e.g. together with its
            // parent.
            if (instancedGameObject != null) instancedGameObject.SetActive(false);
        }

        protected abstract void PositionAndRotationGeneration(out Vector3 _position, out Quaternion _rotation);
    }
}
