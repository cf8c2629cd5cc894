/*
 * Draws debug wireframes (lines, rays, axis crosses, boxes, circles, spheres and capsules) by
 * breaking each shape into segments sent to Unity's Debug.DrawLine or Debug.DrawRay. Every public
 * method first swaps the all-zero default Color for white, then passes duration and depthTest
 * straight down to those calls. Complex shapes build on simpler ones: RayPoint adds a Point, Point
 * is three Rays, the cubes and Sphere are rows of Line calls, and Capsule combines two Circles,
 * four straight sides and quarter arcs drawn as short Lines. Nothing is stored between calls, so a
 * shape must be drawn again each frame unless duration keeps it.
 */
using UnityEngine;

namespace SmartDebugs {
    public static class Draw {

        #region Methods

        // Ligne
        public static void Line(Vector3 start, Vector3 end, Color color = new Color(), float duration = 0f, bool depthTest = true) {

            // A colour equal to new Color(), that is (0,0,0,0), counts as not given and becomes
            // white, so fully transparent black cannot be drawn. Any other value, even alpha 0
            // with some RGB, is kept.
            color = color == new Color() ? Color.white : color;            

            Debug.DrawLine(start, end, color, duration, depthTest);
        }

        /// <summary>
        /// dir is an offset, not a direction that gets normalised: the ray ends at start + dir, so
        /// its drawn length is dir's length.
        /// </summary>
        public static void Ray(Vector3 start, Vector3 dir, Color color = new Color(), float duration = 0f, bool depthTest = true) {

            color = color == new Color() ? Color.white : color;

            Debug.DrawRay(start, dir, color, duration, depthTest);
        }

        /// <summary>
        /// Draws the ray, then a three-axis cross of size scale centred on start, which marks the
        /// ray's origin.
        /// </summary>
        public static void RayPoint(Vector3 start, Vector3 dir, Color color = new Color(), float scale = 1f, float duration = 0f, bool depthTest = true) {

            color = color == new Color() ? Color.white : color;

            Debug.DrawRay(start, dir, color, duration, depthTest);
            Point(start, color, scale, duration, depthTest);
 
        }

        /// <summary>
        /// Marks position with three axis-aligned segments of length scale centred on it. Each ray
        /// starts half a scale along +axis and runs a full scale back. With scale 1 at the origin,
        /// the up segment goes from (0,0.5,0) to (0,-0.5,0). The cross follows world axes, not any
        /// object's rotation.
        /// </summary>
        public static void Point(Vector3 position, Color color = new Color(), float scale = 1f, float duration = 0f, bool depthTest = true) {

            color = color == new Color() ? Color.white : color;

            // Up
            Ray(position + Vector3.up * (scale * 0.5f), -Vector3.up * scale, color, duration, depthTest);

            // Right
            Ray(position + Vector3.right * (scale * 0.5f), -Vector3.right * scale, color, duration, depthTest);

            // Forward
            Ray(position + Vector3.forward * (scale * 0.5f), -Vector3.forward * scale, color, duration, depthTest);

        }

        /// <summary>
        /// Builds the eight corners at center ± size/2 in the transform's local space and maps each
        /// one through TransformPoint, so the box follows the object's position, rotation and
        /// scale. center and size are local values: size (2,2,2) with center zero on an identity
        /// transform gives corners at ±1 on each axis.
        /// </summary>
        public static void LocalCube(Transform transform, Vector3 size, Color color = new Color(), Vector3 center = new Vector3(), float duration = 0f, bool depthTest = true) {

            color = color == new Color() ? Color.white : color;

            // p0–p3 are the corners of the -y face, going round -x-z, +x-z, +x+z, -x+z. p4–p7
            // follow the same order on the +y face, so each pn sits directly below pn+4.
            Vector3 p0 = transform.TransformPoint(center + new Vector3(-size.x, -size.y, -size.z) * 0.5f);
            Vector3 p1 = transform.TransformPoint(center + new Vector3(size.x, -size.y, -size.z) * 0.5f);
            Vector3 p2 = transform.TransformPoint(center + new Vector3(size.x, -size.y, size.z) * 0.5f);
            Vector3 p3 = transform.TransformPoint(center + new Vector3(-size.x, -size.y, size.z) * 0.5f);

            Vector3 p4 = transform.TransformPoint(center + new Vector3(-size.x, size.y, -size.z) * 0.5f);
            Vector3 p5 = transform.TransformPoint(center + new Vector3(size.x, size.y, -size.z) * 0.5f);
            Vector3 p6 = transform.TransformPoint(center + new Vector3(size.x, size.y, size.z) * 0.5f);
            Vector3 p7 = transform.TransformPoint(center + new Vector3(-size.x, size.y, size.z) * 0.5f);

            // Four edges close the bottom face.
            Line(p0, p1, color, duration, depthTest);
            Line(p1, p2, color, duration, depthTest);
            Line(p2, p3, color, duration, depthTest);
            Line(p3, p0, color, duration, depthTest);

            // Four edges close the top face.
            Line(p4, p5, color, duration, depthTest);
            Line(p5, p6, color, duration, depthTest);
            Line(p6, p7, color, duration, depthTest);
            Line(p7, p4, color, duration, depthTest);

            // The four verticals join each bottom corner to the corner above it, making twelve
            // edges in all.
            Line(p0, p4, color, duration, depthTest);
            Line(p1, p5, color, duration, depthTest);
            Line(p2, p6, color, duration, depthTest);
            Line(p3, p7, color, duration, depthTest);

        }

        /// <summary>
        /// Draws the same box as the Transform overload, but maps the corners with
        /// MultiplyPoint3x4. That call applies the matrix's rotation, scale and translation and
        /// ignores its bottom row, so a TRS or localToWorldMatrix works as the space.
        /// </summary>
        public static void LocalCube(Matrix4x4 space, Vector3 size, Color color = new Color(), Vector3 center = new Vector3(), float duration = 0f, bool depthTest = true) {

            color = color == new Color() ? Color.white : color;

            Vector3 p0 = space.MultiplyPoint3x4(center + new Vector3(-size.x, -size.y, -size.z) * 0.5f);
            Vector3 p1 = space.MultiplyPoint3x4(center + new Vector3(size.x, -size.y, -size.z) * 0.5f);
            Vector3 p2 = space.MultiplyPoint3x4(center + new Vector3(size.x, -size.y, size.z) * 0.5f);
            Vector3 p3 = space.MultiplyPoint3x4(center + new Vector3(-size.x, -size.y, size.z) * 0.5f);

            Vector3 p4 = space.MultiplyPoint3x4(center + new Vector3(-size.x, size.y, -size.z) * 0.5f);
            Vector3 p5 = space.MultiplyPoint3x4(center + new Vector3(size.x, size.y, -size.z) * 0.5f);
            // center + size * 0.5 is the (+x,+y,+z) corner, the same point the other overload
            // builds component by component.
            Vector3 p6 = space.MultiplyPoint3x4(center + size * 0.5f);
            Vector3 p7 = space.MultiplyPoint3x4(center + new Vector3(-size.x, size.y, size.z) * 0.5f);

            // Edges are drawn in the same order as the other overload: bottom face, top face, then
            // verticals.
            Line(p0, p1, color, duration, depthTest);
            Line(p1, p2, color, duration, depthTest);
            Line(p2, p3, color, duration, depthTest);
            Line(p3, p0, color, duration, depthTest);

            Line(p4, p5, color, duration, depthTest);
            Line(p5, p6, color, duration, depthTest);
            Line(p6, p7, color, duration, depthTest);
            Line(p7, p4, color, duration, depthTest);

            Line(p0, p4, color, duration, depthTest);
            Line(p1, p5, color, duration, depthTest);
            Line(p2, p6, color, duration, depthTest);
            Line(p3, p7, color, duration, depthTest);

        }

        // Cercle
        public static void Circle(Vector3 position, Vector3 up, Color color = new Color(), float radius = 1f, float duration = 0f, bool depthTest = true) {

            color = color == new Color() ? Color.white : color;

            // The circle is centred on position with the given radius, in the plane the frame
            // below spans around up. up only sets the orientation, because normalizing drops its
            // length.
            Vector3 _up = up.normalized * radius;
            // _forward is the halfway slerp from _up to -_up and serves as the circle's second
            // in-plane axis. Slerp interpolates length too, so _forward keeps length radius.
            // _right is then the cross product of the two, rescaled to radius.
            Vector3 _forward = Vector3.Slerp(_up, -_up, 0.5f);
            Vector3 _right = Vector3.Cross(_up, _forward).normalized * radius;

            // Matrix4x4's single-index setter is column-major, so indices 0–2 fill column 0 with
            // _right, 4–6 fill column 1 with _up, and 8–10 fill column 2 with _forward. The
            // translation column stays zero, and position is added after each multiply.
            Matrix4x4 _matrix = new Matrix4x4();

            _matrix[0] = _right.x;
            _matrix[1] = _right.y;
            _matrix[2] = _right.z;

            _matrix[4] = _up.x;
            _matrix[5] = _up.y;
            _matrix[6] = _up.z;

            _matrix[8] = _forward.x;
            _matrix[9] = _forward.y;
            _matrix[10] = _forward.z;

            // A local point (cos a, 0, sin a) maps to _right·cos a + _forward·sin a, a point on
            // the circle. Angle 0 gives position + _right.
            Vector3 _start = position + _matrix.MultiplyPoint3x4(new Vector3(Mathf.Cos(0f), 0, Mathf.Sin(0f)));
            Vector3 _new = Vector3.zero;

            // i runs from 0 to 90, so the angle steps by 4° from 0° to 360°, and the last segment
            // closes the circle. The first segment, at i 0, has zero length because _start is
            // already at angle 0. Example: i 1 gives position + _right·cos 4° + _forward·sin 4°.
            for (int i = 0; i < 91; i++) {

                _new.x = Mathf.Cos((i * 4) * Mathf.Deg2Rad);
                _new.z = Mathf.Sin((i * 4) * Mathf.Deg2Rad);
                _new.y = 0;

                _new = position + _matrix.MultiplyPoint3x4(_new);

                Line(_start, _new, color, duration, depthTest);

                // Each new point becomes the start of the next segment, chaining 90 visible
                // segments.
                _start = _new;

            }

        }

        // Sphere
        public static void Sphere(Vector3 position, Color color = new Color(), float radius = 1f, float duration = 0f, bool depthTest = true) {

            color = color == new Color() ? Color.white : color;

            // The sphere is three world-axis-aligned great circles, each cut into 36 segments of
            // 10°. It is never rotated, and radius is a world-space length.
            float angleIncrement = 360f/36;

            // Each _lastPoint holds the previous point on its circle. At angle 0 the circle named
            // Y starts at position + (0,0,radius), and those named X and Z start at position +
            // (radius,0,0).
            Vector3 _lastPointOnY  = new Vector3(position.x, position.y + radius * Mathf.Sin(0f), position.z + radius * Mathf.Cos(0f));
            Vector3 _lastPointOnX = new Vector3(position.x + radius * Mathf.Cos(0f), position.y, position.z + radius * Mathf.Sin(0f));
            Vector3 _lastPointOnZ =  new Vector3(position.x + radius * Mathf.Cos(0f), position.y + radius * Mathf.Sin(0f), position.z);

            // i runs from 1 to 36, so the last point lands at 360°, back on the starting point,
            // which closes each circle.
            for (int i = 1; i < 37; i++){

                // _newPointOnY lies in the plane x = position.x, _newPointOnX in the plane y =
                // position.y, and _newPointOnZ in the plane z = position.z. All three use the same
                // angle.
                Vector3 _newPointOnY = new Vector3(position.x, position.y + radius * Mathf.Sin(angleIncrement * i * Mathf.Deg2Rad),
                    position.z + radius * Mathf.Cos(angleIncrement * i * Mathf.Deg2Rad));

                Vector3 _newPointOnX = new Vector3(position.x + radius * Mathf.Cos(angleIncrement * i * Mathf.Deg2Rad), position.y,
                    position.z + radius * Mathf.Sin(angleIncrement * i * Mathf.Deg2Rad));

                Vector3 _newPointOnZ = new Vector3(position.x + radius * Mathf.Cos(angleIncrement * i * Mathf.Deg2Rad),
                    position.y + radius * Mathf.Sin(angleIncrement * i * Mathf.Deg2Rad), position.z);

                Line(_lastPointOnY, _newPointOnY, color, duration, depthTest);
                Line(_lastPointOnX, _newPointOnX, color, duration, depthTest);
                Line(_lastPointOnZ, _newPointOnZ, color, duration, depthTest);

                _lastPointOnY = _newPointOnY;
                _lastPointOnX = _newPointOnX;
                _lastPointOnZ = _newPointOnZ;
                
            }

        }

        // Capsule
        public static void Capsule(Vector3 start, Vector3 end, float radius = 1f, Color color = new Color(), float duration = 0f, bool depthTest = true) {

            color = color == new Color() ? Color.white : color;

            // First, start and end are pushed outward along the axis by radius; moving start along
            // the axis leaves the direction used for end unchanged. After _HalfSpan below they
            // land back on the given points. Example: start (0,0,0), end (0,4,0), radius 1 become
            // (0,-1,0) and (0,5,0), giving length 6. The half span is 6/2 - 1 = 2 around centre
            // (0,2,0), so the cap centres are (0,0,0) and (0,4,0).
            start -= (end - start).normalized * radius;
            end += (end - start).normalized * radius;
 
            // _Up runs from start toward end at length radius. _Forward and _Right are built the
            // same way as in Circle and supply the side lines and the arc endpoints.
            Vector3 _Up = (end - start).normalized * radius;
            Vector3 _Forward = Vector3.Slerp(_Up, -_Up, 0.5f);
            Vector3 _Right = Vector3.Cross(_Up, _Forward).normalized * radius;

            float _Length = (start - end).magnitude;
            // The Max clamps the half span at 0, so start and end never pass beyond the centre.
            float _HalfSpan = Mathf.Max(0f, _Length * 0.5f - radius);

            Vector3 _Center = (end + start) * 0.5f;
            start = _Center + (start - _Center).normalized * _HalfSpan;
            end = _Center + (end - _Center).normalized * _HalfSpan;
 
            // Both rings use radius. The end ring gets -_Up, which only flips its normal and keeps
            // the same plane.
            Circle(start, _Up, color, radius, duration, depthTest);
            Circle(end, -_Up, color, radius, duration, depthTest);
            // Four straight sides join the two rings at ±_Right and ±_Forward.
            Line(start + _Right, end + _Right, color, duration, depthTest);
            Line(start - _Right, end - _Right, color, duration, depthTest);
            Line(start + _Forward, end + _Forward, color, duration, depthTest);
            Line(start - _Forward, end - _Forward, color, duration, depthTest);

            // Each pass draws one of the 25 segments of eight quarter arcs. At start the arcs bend
            // from ±_Right and ±_Forward toward -_Up, away from end; at end they bend toward +_Up.
            // Together they form the two caps. Example: at i 25 each start arc reaches start -
            // _Up, the tip of the lower cap.
            for(int i = 1; i < 26; i++) {
                Line(Vector3.Slerp(_Right, -_Up, (float)i / 25.0f) + start, Vector3.Slerp(_Right, -_Up, (float)(i - 1) / 25.0f) + start, color, duration, depthTest);
                Line(Vector3.Slerp(-_Right, -_Up, (float)i / 25.0f) + start, Vector3.Slerp(-_Right, -_Up, (float)(i - 1) / 25.0f) + start, color, duration, depthTest);
                Line(Vector3.Slerp(_Forward, -_Up, (float)i / 25.0f) + start, Vector3.Slerp(_Forward, -_Up, (float)(i - 1) / 25.0f) + start, color, duration, depthTest);
                Line(Vector3.Slerp(-_Forward, -_Up, (float)i / 25.0f) + start, Vector3.Slerp(-_Forward, -_Up, (float)(i - 1) / 25.0f) + start, color, duration, depthTest);

                Line(Vector3.Slerp(_Right, _Up, (float)i / 25.0f) + end, Vector3.Slerp(_Right, _Up, (float)(i - 1) / 25.0f) + end, color, duration, depthTest);
                Line(Vector3.Slerp(-_Right, _Up, (float)i / 25.0f) + end, Vector3.Slerp(-_Right, _Up, (float)(i - 1) / 25.0f) + end, color, duration, depthTest);
                Line(Vector3.Slerp(_Forward, _Up, (float)i / 25.0f) + end, Vector3.Slerp(_Forward, _Up, (float)(i - 1) / 25.0f) + end, color, duration, depthTest);
                Line(Vector3.Slerp(-_Forward, _Up, (float)i / 25.0f) + end, Vector3.Slerp(-_Forward, _Up, (float)(i - 1) / 25.0f) + end, color, duration, depthTest);
            }
            
        }

        #endregion

    }

}
