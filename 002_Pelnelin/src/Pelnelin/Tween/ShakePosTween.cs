using BelmeLia.Templates.Spline;
using UnityEngine;
using System;

namespace Pelnelin.Tween
{
    /// <summary>
    /// Has no easing field. The jitter comes only from random control points taken once when the
    /// tween is made.
    /// </summary>
    public class ShakePosTween : ITween,IPositionTween {
        private Vector3[] positions;

        /// <summary>
        /// Each sample lies between minDistance and maxDistance from currentPos, in a random
        /// direction.
        /// </summary>
        public static ShakePosTween Shake(Vector3 currentPos, float minDistance, float maxDistance, int nSamples = 5)
        {
            ShakePosTween t = new ShakePosTween();
            t.positions = new Vector3[nSamples];
            for (int i = 0; i < nSamples; i++) {
                t.positions[i] = currentPos + UnityEngine.Random.onUnitSphere.normalized *
                                 UnityEngine.Random.Range(minDistance, maxDistance);
            }
            // The curve ends on its fourth point, which is the start, so the shake leaves the
            // object where it was.
            t.positions[3] = currentPos;
            return t;
        }

        /// <summary>
        /// A cubic curve shaped by the first three stored random points, back to the start.
        /// </summary>
        public Vector3 Update(float nTime) {
            return BezierMath.GetPoint(positions, 0, nTime);
        }
    }
}
