/*
 * Evaluates cubic Bezier curves stored as runs of four control points in an array, and measures
 * and walks them by arc length. Length comes from Simpson's rule over the derivative's magnitude.
 * GetTValueAtDistance feeds that length into Newton's method to find the parameter t at a given
 * distance, and GetPositionAtDistance turns that t into a point. Split halves a single four-point
 * curve into two. The array overloads read four points from a start index, so that index plus 3
 * must lie inside the array.
 */
using UnityEngine;

namespace BelmeLia.Templates.Spline
{
    public static class BezierMath
    {
        /// <summary>
        /// Default iteration cap for the Newton search in GetTValueAtDistance; each iteration runs
        /// a full Simpson integration.
        /// </summary>
        private const int MaxIterationNumber = 32;
        /// <summary>
        /// Default tolerance on the length error, in the same world units as the control points.
        /// </summary>
        private const float DefaultTargetError = 0.001f;
        
        public static Vector3 GetPoint(Vector3[] points, int startPointIdx, float t)
        {
            return GetPoint(points[startPointIdx], points[startPointIdx + 1], points[startPointIdx + 2], points[startPointIdx + 3], t);
        }
        
        /// <summary>The cubic Bezier curve of the four control points at t (0 at p0, 1 at p3).</summary>
        public static Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float u = 1f - t;
            return u * u * u * p0 + 3f * u * u * t * p1 + 3f * u * t * t * p2 + t * t * t * p3;
        }
        
        /// <summary>
        /// Gives the derivative vector at t of the curve that starts at startIdx; its direction is
        /// the tangent and its length the speed.
        /// </summary>
        private static Vector3 DeCasteljausAlgorithmDerivative(Vector3[] points, int startIdx, float t)
        {
            return GetFirstDerivative(points[startIdx], points[startIdx + 1], points[startIdx + 2], points[startIdx + 3], t);
        }
        
        /// <summary>The speed along the curve at t, whose integral is the arc length.</summary>
        private static float GetArcLengthIntegrand(Vector3[] points, int startIdx, float t)
        {
            return DeCasteljausAlgorithmDerivative(points, startIdx, t).magnitude;
        }
        
        public static float GetLengthSimpsons(Vector3[] points, int startIdx, float tStart, float tEnd)
        {
            // Simpson's rule over an even number of slices.
            const int slices = 20;
            // Example: tStart 0 and tEnd 1 give h = 0.05, so the samples at 0, 0.05 ... 1 get
            // weights 1, 4, 2, 4, ..., 2, 4, 1, and the weighted sum times h/3 is the length. A
            // reversed range gives a negative h and so a negative length.
            float h = (tEnd - tStart) / slices;
            float sum = GetArcLengthIntegrand(points, startIdx, tStart) + GetArcLengthIntegrand(points, startIdx, tEnd);
            for (int i = 1; i < slices; i++)
                sum += (i % 2 == 1 ? 4f : 2f) * GetArcLengthIntegrand(points, startIdx, tStart + i * h);
            return sum * h / 3f;
        }
        
        /// <summary>
        /// Reads only points[0..3], however long the array is, and both buffers need at least four
        /// slots; the left curve covers t 0 to 0.5 of the original and the right one covers 0.5 to
        /// 1.
        /// </summary>
        public static void Split(Vector3[] points, Vector3[] leftResultBuffer, Vector3[] rightResultBuffer)
        {
            // De Casteljau at t = 0.5: the left half ends and the right half starts at the middle.
            Vector3 p01 = (points[0] + points[1]) * 0.5f, p12 = (points[1] + points[2]) * 0.5f, p23 = (points[2] + points[3]) * 0.5f;
            Vector3 p012 = (p01 + p12) * 0.5f, p123 = (p12 + p23) * 0.5f, middle = (p012 + p123) * 0.5f;
            leftResultBuffer[0] = points[0]; leftResultBuffer[1] = p01; leftResultBuffer[2] = p012; leftResultBuffer[3] = middle;
            rightResultBuffer[0] = middle; rightResultBuffer[1] = p123; rightResultBuffer[2] = p23; rightResultBuffer[3] = points[3];
        }

        public static float GetTValueAtDistance(Vector3[] points, int startIdx, float distance,float totalLength, int nMaxIterations = MaxIterationNumber,float error = DefaultTargetError)
        {
            // A zero or negative total length would make the first guess divide by zero, so t = 0
            // is returned.
            if (totalLength <= 0f) return 0f;
            // Newton's method from the proportional guess: the length error divided by the speed
            // at t moves t.
            float t = Mathf.Clamp01(distance / totalLength);
            for (int i = 0; i < nMaxIterations; i++)
            {
                // Example: distance 5 on a curve of length 10 starts at t 0.5; if the length up to
                // 0.5 is 5.4 and the speed there is 8, t moves to 0.5 - 0.4 / 8 = 0.45.
                float lengthError = GetLengthSimpsons(points, startIdx, 0f, t) - distance;
                if (Mathf.Abs(lengthError) < error) break;
                float speed = GetArcLengthIntegrand(points, startIdx, t);
                // A zero speed would divide by zero, so the search stops with the current t.
                if (speed <= 0f) break;
                // Clamping keeps t in [0, 1], so a distance beyond the total length settles at t =
                // 1.
                t = Mathf.Clamp01(t - lengthError / speed);
            }
            return t;
        }
        
        public static Vector3 GetPositionAtDistance(Vector3[] points, int startIdx, float distance,float totalLength, int maxIterations = MaxIterationNumber,
            float error = DefaultTargetError)
        {
            return GetPoint(points, startIdx, GetTValueAtDistance(points, startIdx, distance, totalLength, maxIterations, error));
        }
        
        /// <summary>
        /// Derivative of the cubic in GetPoint with respect to t: at t = 0 it is 3(p1 - p0) and at
        /// t = 1 it is 3(p3 - p2), so the end tangents follow the first and last control legs.
        /// </summary>
        public static Vector3 GetFirstDerivative(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float u = 1f - t;
            return 3f * u * u * (p1 - p0) + 6f * u * t * (p2 - p1) + 3f * t * t * (p3 - p2);
        }
    }
}
