/*
 * Places the death effect on the planet surface above the contact point, pushed outward by
 * radiusBuffer.
 */
namespace DeathColliders.Fxs
{
    //
    // Usings
    //

    using Universes;

    using UnityEngine;

    public class FxAtPlanetRadius : Fx
    {
        //
        // Variables
        //
        // serialize

        [SerializeField] private float radiusBuffer;
        [SerializeField] private Vector3 positionSnakeBuffer = Vector3.zero;

        //
        // Methods
        //
        // protected

        protected override void PositionAndRotationGeneration (out Vector3 _position, out Quaternion _rotation)
        {
            // The contact point plus an offset in the snake's local axes serves only as a
            // direction from the world origin, scaled to planet radius plus buffer; e.g. (0,3,4)
            // with radius 10 and buffer 0.5 gives (0,6.3,8.4).
            _position = (deathCollider.SnakeColliderCenter + deathCollider.Snake.transform.TransformVector(positionSnakeBuffer)).normalized * (radiusBuffer + Universe.Instance.PlanetRadius);
            // Turns the effect's up axis away from the origin so it stands on the surface.
            _rotation = Quaternion.FromToRotation(Vector3.up, _position);
        }
    }
}
