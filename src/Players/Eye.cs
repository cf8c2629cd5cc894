/*
 * Steers two eye transforms every frame according to the shared camera's mode. While the camera is
 * in PicturePause, each eye eases toward the camera position. That position is first pushed
 * forward along the player's forward axis so that its projection on that axis is at least
 * viewAngleFactor. In any other mode the eyes ease back to their rest local rotation. LookIn snaps
 * both eyes to a given point at once, and the SignedAngle helpers give Vector3.Angle a sign.
 */
using Cores.Cameras;
using DesignPatterns;
using UnityEngine;

namespace Players
{
    public class Eye : MonoBehaviour
    {
        /// <summary>
        /// Fetched once in Awake; Update reads its Mode and transform every frame.
        /// </summary>
        Cam cam;

        [SerializeField]
        Transform eyeLeft;
        [SerializeField]
        Transform eyeRight;
        /// <summary>
        /// Smallest projection on the player's forward axis that the gaze target may have; a camera
        /// that is closer or behind is pushed forward to this value.
        /// </summary>
        [SerializeField]
        float viewAngleFactor = 35;
        /// <summary>
        /// Multiplied by Time.deltaTime to form the Lerp factor, so a larger value settles the eyes
        /// faster; 4 at 60 fps covers about 6.7% of the remaining rotation per frame.
        /// </summary>
        [SerializeField]
        float rotationInertia = 4;
        /// <summary>
        /// Axis that FromToRotation maps onto the direction to the gaze target; the gizmo draws it
        /// in this object's space.
        /// </summary>
        [SerializeField]
        Vector3 eyeLeftForward = Vector3.forward;
        [SerializeField]
        Vector3 eyeRightForward = Vector3.forward;

        // Gizmos
        void OnDrawGizmosSelected()
        {
            if (eyeLeft && eyeRight)
            {
                // Draw vectors
                Gizmos.color = Color.red;
                Gizmos.DrawRay(eyeLeft.position, transform.TransformDirection(eyeLeftForward));
                Gizmos.DrawRay(eyeRight.position, transform.TransformDirection(eyeRightForward));
            }
        }

        // Awake
        void Awake()
        {
            cam = Singleton<Cam>.Instance;
        }

        // Update
        void Update()
        {
            // Pause
            if (cam.Mode == Cam.Modes.PicturePause)
            {
                // Retrieve the position of the camera
                Vector3 camPosition = cam.transform.position;
                // Project on player vector
                Vector3 camProjection = Vector3.Project(camPosition, transform.forward);
                // Desired magnitude
                float camProjectionMagnitudeDesired = Vector3.Dot(camProjection.normalized, transform.forward.normalized) * camProjection.magnitude;
                // Correction of position
                if (camProjectionMagnitudeDesired < viewAngleFactor)
                    camPosition += transform.forward * (viewAngleFactor - camProjectionMagnitudeDesired);

                // Eye movement
                eyeLeft.rotation = Quaternion.Lerp(eyeLeft.rotation, Quaternion.FromToRotation(eyeLeftForward, camPosition - eyeLeft.position), Time.deltaTime * rotationInertia);
                // Example of the correction above: with viewAngleFactor 35 and a camera whose
                // position projects 10 units along forward, 25 × forward is added, so the target
                // projects exactly 35; a camera already at 50 is left unchanged.
                eyeRight.rotation = Quaternion.Lerp(eyeRight.rotation, Quaternion.FromToRotation(eyeRightForward, camPosition - eyeRight.position), Time.deltaTime * rotationInertia);
            }

            // Game
            else
            {
                // Eye movement
                eyeLeft.localRotation = Quaternion.Lerp(eyeLeft.localRotation, Quaternion.identity, Time.deltaTime * rotationInertia);
                // Outside the pause mode both eyes relax toward identity local rotation at the
                // same eased rate.
                eyeRight.localRotation = Quaternion.Lerp(eyeRight.localRotation, Quaternion.identity, Time.deltaTime * rotationInertia);
            }
        }

        // Look In
        public void LookIn(Vector3 _camPosition)
        {
            // Snaps immediately, without the easing or forward correction used in Update; the next
            // Update keeps easing from here.
            eyeLeft.rotation = Quaternion.FromToRotation(eyeLeftForward, _camPosition - eyeLeft.position);
            eyeRight.rotation = Quaternion.FromToRotation(eyeRightForward, _camPosition - eyeRight.position);
        }

        // Signed Angle
        protected float SignedAngleX(Vector3 _VectorA, Vector3 _VectorB) { return (Vector3.Cross(_VectorA, _VectorB).x > 0 ? 1 : -1) * Vector3.Angle(_VectorA, _VectorB); }
        /// <summary>
        /// Each SignedAngle helper takes its sign from one component of the cross product, e.g. A =
        /// forward and B = right give a cross of (0, 1, 0), so SignedAngleY returns +90; a zero
        /// component yields the negative sign.
        /// </summary>
        protected float SignedAngleY(Vector3 _VectorA, Vector3 _VectorB) { return (Vector3.Cross(_VectorA, _VectorB).y > 0 ? 1 : -1) * Vector3.Angle(_VectorA, _VectorB); }
        protected float SignedAngleZ(Vector3 _VectorA, Vector3 _VectorB) { return (Vector3.Cross(_VectorA, _VectorB).z > 0 ? 1 : -1) * Vector3.Angle(_VectorA, _VectorB); }
    }
}
