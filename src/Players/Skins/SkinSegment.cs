/*
 * Builds a segmented body under this object from prefabs: a head, body copies cycling through the
 * bodies list, and a tail. Start destroys any existing children and instantiates the parts. Every
 * Update first matches the body count to player.Size, then places the segments one unit apart
 * along the player's path behind the head. Bodies and tail sit at path points rescaled to the
 * planet radius around the origin. Each segment faces from the point behind it toward the point
 * ahead, with its up axis pointing away from the origin.
 */
using Players.PlayerComponents;
using System.Collections.Generic;
using UnityEngine;

namespace Players.Skins
{
    public class SkinSegment : Skin
    {
        Transform transformBuffer;
        /// <summary>
        /// 0 keeps the head's computed look rotation, 1 copies this object's rotation, and values
        /// in between blend the two.
        /// </summary>
        [SerializeField, Range(0, 1)]
        float headRotationCorrection;
        [SerializeField]
        GameObject head;
        [SerializeField, HideInInspector]
        GameObject instantiateHead;
        Transform instantiateHeadTransform;
        [SerializeField]
        List<GameObject> bodies = new List<GameObject>();
        [SerializeField, HideInInspector]
        List<GameObject> instantiateBodies = new List<GameObject>();
        /// <summary>
        /// Kept parallel to instantiateBodies, in the same order and count.
        /// </summary>
        List<Transform> instantiateBodyTransforms = new List<Transform>();
        [SerializeField]
        GameObject tail;
        [SerializeField, HideInInspector]
        GameObject instantiateTail;
        Transform instantiateTailTransform;
        /// <summary>
        /// Read once in Start; later radius changes are not picked up.
        /// </summary>
        float universPlanetRadius;

        new void Start()
        {
            // Start
            base.Start();

            // Save
            transformBuffer = transform;
            universPlanetRadius = universe.PlanetRadius;

            // Delete all children
            List<GameObject> childrenToDelete = new List<GameObject>();
            for (int i = 0; i < transformBuffer.childCount; ++i)
                childrenToDelete.Add(transformBuffer.GetChild(i).gameObject);
            // We need to create an intermediate list otherwise
            // the child array is modified during the next for
            // because Destroy finish at the end of the frame
            for (int i = 0; i < childrenToDelete.Count; ++i)
                Destroy(childrenToDelete[i]);

            // Reset
            instantiateHead = null;
            // References are cleared because their objects were just scheduled for destruction, so
            // the Instanciate methods create fresh parts.
            instantiateHeadTransform = null;
            instantiateBodies.Clear();
            instantiateBodyTransforms.Clear();
            instantiateTail = null;
            instantiateTailTransform = null;

            // Instanciate
            InstanciateHead();
            InstanciateBodies();
            InstanciateTail();
        }

        // Update
        void Update()
        {
            // Instanciate bodies
            InstanciateBodies();

            // Move
            UpdatePosition();
        }

        // Optimized normalize
        static Vector3 OptimizedNormalize(Vector3 _Vector)
        {
            float magnitude = Mathf.Sqrt((_Vector.x * _Vector.x) + (_Vector.y * _Vector.y) + (_Vector.z * _Vector.z));
            _Vector.x /= magnitude;
            _Vector.y /= magnitude;
            _Vector.z /= magnitude;
            return _Vector;
        }

        // Update position
        void UpdatePosition()
        {
            // Index
            int iPath = 0;

            // Aux
            Transform lastT = transformBuffer;
            Vector3 lastP = transformBuffer.position, lastPToTransformBuffer = lastP, equalTmp;
            // The head sits exactly on this object's position without rescaling; iPath then starts
            // at 1 for the first body.
            instantiateHeadTransform.position = lastP;
            lastT = instantiateHeadTransform;
            iPath++;

            // Sizes
            List<float> sizes = new List<float>();
            int bodyCount = instantiateBodies.Count;
            // Requested distances are 1, 2, …, bodyCount + 2: one per body, one for the tail and
            // one beyond it to aim the tail; with 3 bodies they are 1 to 5.
            for (int i = 0; i < bodyCount + 2; i++)
                sizes.Add(iPath + i); // Take 2 more

            // Get points
            List<Vector3> points = player.Path.GetPointsSize(sizes);

            // Bodies
            Transform transformTmp;
            Vector3 p;
            for (int i = 0; i < bodyCount; ++i)
            {
                // Save
                transformTmp = instantiateBodyTransforms[i];

                // Calcul
                p = OptimizedNormalize(points[iPath - 1]);
                // Body i sits at the point i + 1 units back, pushed onto the sphere of planet
                // radius around the origin.
                p.x *= universPlanetRadius;
                p.y *= universPlanetRadius;
                p.z *= universPlanetRadius;
                transformTmp.position = p;

                // Prepare projection
                equalTmp.x = lastP.x - p.x;
                // The target becomes the position ahead of lastT plus (lastP − p), so lastT faces
                // along the vector from p to the segment in front of it. The head, with nothing in
                // front, faces along head − p. Up is lastT's own position, pointing away from the
                // origin.
                equalTmp.y = lastP.y - p.y;
                equalTmp.z = lastP.z - p.z;
                lastPToTransformBuffer.x += equalTmp.x;
                lastPToTransformBuffer.y += equalTmp.y;
                lastPToTransformBuffer.z += equalTmp.z;

                // Rotate
                lastT.LookAt(lastPToTransformBuffer, lastP);

                // Head interpolation
                if (i == 0 && headRotationCorrection != 0)
                    lastT.rotation = Quaternion.Lerp(lastT.rotation, transformBuffer.rotation, headRotationCorrection);

                // Save
                lastT = transformTmp;
                lastPToTransformBuffer = lastP;
                lastP = p;

                // Increment
                iPath++;
            }

            // Affect
            instantiateTailTransform.position = OptimizedNormalize(points[iPath - 1]) * universPlanetRadius;
            // The tail goes bodyCount + 1 units back, and the last body, or the head when there
            // are no bodies, is aimed the same way with the tail as the point behind.
            Vector3 tmp = lastPToTransformBuffer - instantiateTailTransform.position;
            lastT.LookAt(lastP + tmp, lastP);

            // Tail
            Vector3 p2 = OptimizedNormalize(points[iPath]) * universPlanetRadius;
            // The extra distance gives a point behind the tail; the tail faces from it toward the
            // last body.
            Vector3 p3 = lastP - p2;
            instantiateTailTransform.LookAt(instantiateTailTransform.position + p3, instantiateTailTransform.position);
        }

        // Head
        void InstanciateHead()
        {
            // Creates the head only once and only if a prefab is assigned; the tail follows the
            // same rule.
            if (instantiateHead == null && head != null)
            {
                // Instantiate
                instantiateHead = Instantiate(head, transformBuffer);
                instantiateHeadTransform = instantiateHead.transform;
            }
        }

        // Body
        void InstanciateBodies()
        {
            // Runs only when the count differs from player.Size and at least one body prefab
            // exists.
            if (instantiateBodies.Count != player.Size && bodies.Count != 0)
            {
                // Upsize
                if (instantiateBodies.Count < player.Size)
                {
                    // Prefabs repeat in order: with prefabs A and B, growing to 5 bodies gives A,
                    // B, A, B, A.
                    while (instantiateBodies.Count < player.Size)
                    {
                        // Instantiate
                        GameObject bodyObject = Instantiate(bodies[instantiateBodies.Count % bodies.Count], transformBuffer);
                        // Save
                        instantiateBodies.Add(bodyObject);
                        instantiateBodyTransforms.Add(bodyObject.transform);

                        // At the begin of the instanciate
                        if (instantiateBodies.Count == 1)
                        {
                            // Only the body nearest the head has its CapsuleCollider disabled.
                            CapsuleCollider collider = bodyObject.GetComponentInChildren<CapsuleCollider>();
                            if (collider)
                                collider.enabled = false;
                        }
                    }
                }
                // DownSize
                else
                {
                    // Removes from the tail end, keeping the two lists in step.
                    while (instantiateBodies.Count > player.Size)
                    {
                        // Delete
                        Destroy(instantiateBodies[instantiateBodies.Count - 1]);
                        Destroy(instantiateBodyTransforms[instantiateBodyTransforms.Count - 1].gameObject);
                        // Save
                        instantiateBodies.RemoveAt(instantiateBodies.Count - 1);
                        instantiateBodyTransforms.RemoveAt(instantiateBodyTransforms.Count - 1);
                    }
                }
            }
        }

        // Tail
        void InstanciateTail()
        {
            if (instantiateTail == null && tail != null)
            {
                instantiateTail = Instantiate(tail, transformBuffer);
                instantiateTailTransform = instantiateTail.transform;
            }
        }
    }
}
