/*
 * Places the death effect at a chosen scene transform, whatever point the snake hit.
 */
namespace DeathColliders.Fxs
{
    //
    // Usings
    //

    using UnityEngine;

    public class FxAtTransform : Fx
    {
        //
        // Variables
        //
        // serialize

        [SerializeField] private Transform transformGeneration;

        //
        // Methods
        //
        // protected

        protected override void PositionAndRotationGeneration(out Vector3 _position, out Quaternion _rotation)
        {
            // Read when the effect is generated, so a moving transform is followed up to that
            // moment.
            _position = transformGeneration.position;
            _rotation = transformGeneration.rotation;
        }
    }
}
