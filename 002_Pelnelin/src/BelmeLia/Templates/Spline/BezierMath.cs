using UnityEngine;

namespace BelmeLia.Templates.Spline
{
    public static class BezierMath
    {
        /// <summary>
        /// The default iteration cap for the distance-to-t searches below.
        /// </summary>
        private const int MaxIterationNumber = 32;
        /// <summary>
        /// The default tolerance at which those searches stop.
        /// </summary>
        private const float DefaultTargetError = 0.001f;
        
        /// <summary>
        /// Reads a segment from the array starting at startPointIdx instead of taking four separate
        /// points.
        /// </summary>
        public static Vector3 GetPoint(Vector3[] points, int startPointIdx, float t)
        {
            return Vector3.zero;
        }
        
        public static Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            return Vector3.zero;
        }
        
        private static Vector3 DeCasteljausAlgorithmDerivative(Vector3[] points, int startIdx, float t)
        {
            return Vector3.zero;
        }
        
        private static float GetArcLengthIntegrand(Vector3[] points, int startIdx, float t)
        {
            return 0;
        }
        
        /// <summary>
        /// Arc length between tStart and tEnd on the segment at startIdx.
        /// </summary>
        public static float GetLengthSimpsons(Vector3[] points, int startIdx, float tStart, float tEnd)
        {
            return 0;
        }
        
        /// <summary>
        /// The caller supplies both result arrays, so splitting allocates nothing here.
        /// </summary>
        public static void Split(Vector3[] points, Vector3[] leftResultBuffer, Vector3[] rightResultBuffer)
        {
            
        }

        /// <summary>
        /// Both totalLength and distance are passed in, so the caller must compute the length once
        /// and reuse it across calls.
        /// </summary>
        public static float GetTValueAtDistance(Vector3[] points, int startIdx, float distance,float totalLength, int nMaxIterations = MaxIterationNumber,float error = DefaultTargetError)
        {
            return 0;
        }
        
        /// <summary>
        /// Takes the same parameters and defaults as GetTValueAtDistance.
        /// </summary>
        public static Vector3 GetPositionAtDistance(Vector3[] points, int startIdx, float distance,float totalLength, int maxIterations = MaxIterationNumber,
            float error = DefaultTargetError)
        {
            return Vector3.zero;
        }
        
        public static Vector3 GetFirstDerivative(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            return Vector3.zero;
        }
    }
}
