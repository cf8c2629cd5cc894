/*
 * Records a trail of world positions and answers queries for points at a given distance behind the
 * newest one. AddPoint keeps pointCurrent as the latest position and appends it to the saved list
 * only once it lies at least magnitudeSave from the last saved point. Each Point carries its
 * segment length and a running total from the first point ever added. RemovePointSize trims old
 * points from the front, UpdateSize keeps size as the span from the oldest saved point to
 * pointCurrent, and the queries interpolate along saved segments.
 */
using SmartDebugs;
using System.Collections.Generic;
using UnityEngine;

namespace Players
{
    public class Path
    {
        // Point
        public class Point
        {
            public Vector3 position;
            /// <summary>
            /// Running total of segment lengths from the first point ever added; trimming the front
            /// does not renumber it, which is why size is taken as a difference.
            /// </summary>
            public float magnitude;
            /// <summary>
            /// Straight-line length back to the point this one was chained to; zero for the first
            /// point and right after a save.
            /// </summary>
            public float magnitudeWithPrevious;
            public Point(Vector3 _position, float _magnitude, float _magnitudeWithPrevious)
            {
                position = _position;
                magnitude = _magnitude;
                magnitudeWithPrevious = _magnitudeWithPrevious;
            }
            /// <summary>
            /// Chains onto _previousPoint: a previous total of 3 and a position 0.5 away give
            /// magnitudeWithPrevious 0.5 and magnitude 3.5.
            /// </summary>
            public Point(Vector3 _position, Point _previousPoint)
            {
                position = _position;
                magnitudeWithPrevious = (_previousPoint.position - position).magnitude;
                magnitude = _previousPoint.magnitude + magnitudeWithPrevious;
            }
            /// <summary>
            /// Builds a point on segment A to B at _factor, clamped to 0..1 by OptimizedLerp,
            /// chained to A so its total is A.magnitude plus its distance from A.
            /// </summary>
            public static Point Lerp(Point _pointA, Point _pointB, float _factor)
            {
                return new Point(OptimizedLerp(_pointA.position, _pointB.position, _factor), _pointA);
            }
        }

        // Points
        List<Point> points;
        /// <summary>
        /// Latest position, always chained to the last saved point. With magnitudeSave 0.5 and the
        /// last save at total 3, a position 0.3 further stays only here at 3.3. A position 0.6
        /// further is saved at 3.6, and pointCurrent is rebuilt on top of it with a zero-length
        /// segment. The default magnitudeSave of 0 saves every position.
        /// </summary>
        Point pointCurrent;
        // Parameters
        float size;
        float magnitudeSave;

        // Constructor
        public Path(float _magnitudeSave = 0)
        {
            points = new List<Point>();
            size = 0;
            magnitudeSave = _magnitudeSave;
        }

        // Public getter
        public List<Point> Points { get { return points; } }
        public Point PointCurrent { get { return pointCurrent; } }
        /// <summary>
        /// Recomputed by UpdateSize after each add or trim.
        /// </summary>
        public float Size { get { return size; } }

        // Add position
        public void AddPoint(Vector3 _position)
        {
            // Has points
            if (points.Count > 0)
            {
                // Create point with position and previous point
                pointCurrent = new Point(_position, points[points.Count - 1]);

                // Verify path saving
                if (pointCurrent.magnitudeWithPrevious >= magnitudeSave)
                {
                    // Update the current point
                    points.Add(pointCurrent);
                    // Create point with position and previous point
                    pointCurrent = new Point(_position, points[points.Count - 1]);
                }
            }

            // No point
            else
            {
                // Create first path
                pointCurrent = new Point(_position, 0, 0);
                // The first position becomes both the first saved point and the current point,
                // with total 0.
                points.Add(pointCurrent);
            }

            // Update size
            UpdateSize();
        }

        // Remove
        public void RemovePointSize(float _size)
        {
            // No path to remove
            if (_size > size || points.Count <= 2)
                return;

            // Get magnitude of last point
            float sizeTest = 0;

            // Search the index corresponding to size
            for (int i = points.Count - 1; i > 0; --i)
            {
                // Add the size
                sizeTest += points[i].magnitudeWithPrevious;
                // Founded? Remove All
                if (sizeTest > _size)
                {
                    // RemovePointSize does nothing when _size exceeds size or at most two points
                    // are saved. Otherwise it sums segment lengths from the newest saved point
                    // backward and stops at the first index i where the sum passes _size. For
                    // example, unit segments over totals 0..9 with _size 3.5 stop at i = 6 with a
                    // sum of 4.
                    size = sizeTest;
                    // Drops every point before i, so totals 6..9 remain in that example;
                    // UpdateSize then takes the new span from the running totals.
                    points.RemoveRange(0, i);
                    // Update size
                    UpdateSize();
                    // Leave
                    break;
                }
            }
        }

        // Update
        void UpdateSize()
        {
            // Count > 0
            if (points.Count > 0)
                size = pointCurrent.magnitude - points[0].magnitude;
            // Nothong
            else
                size = 0;
        }

        // Lerp
        static Vector3 OptimizedLerp(Vector3 _vectorA, Vector3 _vectorB, float _factor)
        {
            // Check factor
            if (_factor > 1)
                _factor = 1;
            else if (_factor < 0)
                _factor = 0;

            // Calcul
            _vectorA.x = _vectorA.x + (_vectorB.x - _vectorA.x) * _factor;
            // _factor was clamped above, so the result stays on the segment, e.g. 1.4 returns
            // _vectorB; as Vector3 is a struct, the caller's vector is untouched.
            _vectorA.y = _vectorA.y + (_vectorB.y - _vectorA.y) * _factor;
            _vectorA.z = _vectorA.z + (_vectorB.z - _vectorA.z) * _factor;

            // Return
            return _vectorA;
        }

        // Get points according to sizes list
        public List<Vector3> GetPointsSize(List<float> _size, bool _sorted = true)
        {
            // To return
            List<Vector3> pointsToReturn = new List<Vector3>();
            // Buffer
            List<Point> pointsReverse = points;
            // Distances in _size count backward from pointCurrent along the path and are consumed
            // in ascending order; with _sorted false the caller's list is sorted in place first.
            // pointsReverse is the points list itself, read from its end.
            int indexSize0 = 0;
            int indexSize0Limit = _size.Count;
            int pointsCount = points.Count;

            // No sorted (update sizes)
            if (!_sorted)
                _size.Sort();

            // First test with current
            while (pointCurrent.magnitudeWithPrevious > _size[indexSize0])
            {
                // Distances shorter than the unsaved segment fall between pointCurrent and the
                // last saved point: a segment of 0.4 and a distance of 0.1 give factor 0.25.
                pointsToReturn.Add(OptimizedLerp(pointCurrent.position, points[pointsCount - 1].position, _size[indexSize0] / pointCurrent.magnitudeWithPrevious));
                indexSize0++;
                // Leave
                if (indexSize0 >= indexSize0Limit)
                    return pointsToReturn;
            }

            // Parse others points
            float pointsMagnitude = pointCurrent.magnitudeWithPrevious;
            // Length already covered before the next saved segment; each pass of the loop extends
            // pointsMagnitude by one segment.
            float pointsLastMagnitude = pointCurrent.magnitudeWithPrevious;
            Point point;
            // Walks segments from the newest saved point back to the oldest; distances longer than
            // the whole path get no entry, so the result can be shorter than _size.
            for (int i = pointsCount - 1; i > 0; i--)
            {
                // Calcul magnitude
                point = pointsReverse[i];
                pointsMagnitude += point.magnitudeWithPrevious;
                // Add in path
                while (pointsMagnitude > _size[indexSize0])
                {
                    // Calcul factor
                    float factor = (_size[indexSize0] - pointsLastMagnitude) / (pointsMagnitude - pointsLastMagnitude);
                    // Position inside segment i to i - 1: with 0.3 covered before, a segment of 1
                    // and a request of 1.0, the factor is 0.7 from points[i] toward points[i - 1].
                    pointsToReturn.Add(OptimizedLerp(point.position, pointsReverse[i - 1].position, factor));
                    // Add magnitude
                    indexSize0++;
                    // Leave
                    if (indexSize0 >= indexSize0Limit)
                        return pointsToReturn;
                }
                // Save magnitude
                pointsLastMagnitude = pointsMagnitude;
            }

            // Return
            return pointsToReturn;
        }

        // Get size
        public Vector3 GetPointSize(float _size)
        {
            // Buffer
            int pointsCount = points.Count;

            // Test with current
            if (pointCurrent.magnitudeWithPrevious > _size)
                return OptimizedLerp(pointCurrent.position, points[pointsCount - 1].position, _size / pointCurrent.magnitudeWithPrevious);

            // Parse others points
            float pointsMagnitude = pointCurrent.magnitudeWithPrevious;
            // Same backward walk as GetPointsSize for one distance; returns Vector3.zero when the
            // path is shorter than _size.
            float pointsLastMagnitude = pointCurrent.magnitudeWithPrevious;
            Point point;
            for (int i = pointsCount - 1; i > 0; i--)
            {
                // Calcul magnitude
                point = points[i];
                pointsMagnitude += point.magnitudeWithPrevious;
                if (pointsMagnitude > _size)
                {
                    // Calcul factor
                    float factor = (_size - pointsLastMagnitude) / (pointsMagnitude - pointsLastMagnitude);
                    return OptimizedLerp(point.position, points[i - 1].position, factor);
                }
                // Save magnitude
                pointsLastMagnitude = pointsMagnitude;
            }

            // Return
            return Vector3.zero;
        }

        // Get with magnitude
        public Point GetPointMagnitude(float _magnitude)
        {
            // Buffer
            int countPoint = points.Count;

            // Test with start and end
            if (_magnitude >= points[0].magnitude && _magnitude < points[countPoint - 1].magnitude)
            {
                // Parse point
                for (int i = 1; i < countPoint; i++)
                {
                    // Check magnitude
                    if (points[i].magnitude > _magnitude)
                    {
                        // Return lerp
                        float factor = (_magnitude - points[i - 1].magnitude) / (points[i].magnitude - points[i - 1].magnitude);
                        // Here _magnitude is a running total, not a distance back: with saved
                        // totals 5, 6 and 7, a request of 6.25 stops at the point at 7 and lands a
                        // quarter of the way from the point at 6.
                        return Point.Lerp(points[i - 1], points[i], factor);
                    }
                }
            } else if (_magnitude >= points[countPoint - 1].magnitude && _magnitude <= pointCurrent.magnitude)
            {
                // Equal
                if (points[countPoint - 1].magnitude == pointCurrent.magnitude)
                    return pointCurrent;

                // Return lerp
                float factor = (_magnitude - points[countPoint - 1].magnitude) / (pointCurrent.magnitude - points[countPoint - 1].magnitude);
                // Beyond the last saved point the answer lies on the unsaved segment: last saved
                // at 7 and pointCurrent at 7.4 give factor 0.5 for 7.2. A zero-length segment
                // returns pointCurrent itself, and totals outside both ranges return null.
                return Point.Lerp(points[countPoint - 1], pointCurrent, factor);
            }

            // Return
            return null;
        }

        /// <summary>
        /// Marks only the saved points, not pointCurrent.
        /// </summary>
        public void Draw()
        {
            // Draw path
            foreach (var point in points)
                SmartDebugs.Draw.Point(point.position, Color.white, 0.05f, 0f, true);
        }
    }
}
