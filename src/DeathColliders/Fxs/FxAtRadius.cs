/*
 * Places the death effect at a fixed distance from the world origin, in the direction of the
 * contact point.
 */
namespace DeathColliders.Fxs
{
    //
    // Usings
    //

    using Universes;

    using UnityEngine;

    public class FxAtRadius : Fx
    {
        //
        // Variables
        //
        // serialize

        [SerializeField] private float radius = 1.0f;
        [SerializeField] private Vector3 positionSnakeBuffer = Vector3.zero;

        //
        // Methods
        //
        // protected

        protected override void PositionAndRotationGeneration(out Vector3 _position, out Quaternion _rotation)
        {
            // The direction is scaled to an absolute radius, e.g. (0,0,2) with radius 1 gives
            // (0,0,1); a zero-length sum normalizes to zero and places the effect at the origin.
            _position = (deathCollider.SnakeColliderCenter + deathCollider.Snake.transform.TransformVector(positionSnakeBuffer)).normalized * radius;
            _rotation = Quaternion.FromToRotation(Vector3.up, _position);
        }
    }
}
