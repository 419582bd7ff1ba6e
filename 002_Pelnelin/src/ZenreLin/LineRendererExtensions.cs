/*
 * Sets LineRenderer colors and points, resampling straight-segment paths and cubic Bezier paths
 * into points spaced a fixed distance apart along their length.
 */
using System.Collections.Generic;
using BelmeLia.Templates.Spline;
using UnityEngine;

namespace ZenreLin
{
    public static class LineRendererExtensions
    {
        public static void DalSetColor(this LineRenderer lineRenderer, Color color)
        {
            lineRenderer.DalSetColor(color, color);
        }
        
        public static void DalSetColor(this LineRenderer lineRenderer, Color startColor,Color endColor)
        {
            lineRenderer.startColor = startColor;
            lineRenderer.endColor = endColor;
        }
        
        public static void DalSetPositions(this LineRenderer lineRenderer, IList<Vector3> positions)
        {
            // positionCount is set first so that every index passed to SetPosition exists.
            lineRenderer.positionCount = positions.Count;
            for (var i = 0; i < positions.Count; i++)
                lineRenderer.SetPosition(i, positions[i]);
        }

        public static void DalSetPositionsFromPath(this LineRenderer lineRenderer, IList<Vector3> path, float stepLength)
        {
            var points = new List<Vector3> { path[0] };
            // carried is the distance left between the last sample and the end of the previous
            // segment, so the spacing continues across corners. Example: a path at x 0, 3, 5 with
            // step 2 samples 0 and 2 on the first segment and carries 1. It then samples 4 on the
            // second segment and appends the end point 5.
            var carried = 0f;
            for (var i = 1; i < path.Count; i++)
            {
                var segment = Vector3.Distance(path[i - 1], path[i]);
                var d = stepLength - carried;
                // stepLength must be positive, or d never grows and this loop does not end.
                for (; d <= segment; d += stepLength)
                    points.Add(Vector3.Lerp(path[i - 1], path[i], d / segment));
                carried = segment - (d - stepLength);
            }
            // Unity's Vector3 inequality is approximate, so the end point is added only when the
            // last sample is not already on it.
            if (points[points.Count - 1] != path[path.Count - 1]) points.Add(path[path.Count - 1]);
            lineRenderer.DalSetPositions(points);
        }
        
        public static void DalSetPositionsFromBezier(this LineRenderer lineRenderer, IList<Vector3> bezierPath, float stepLength)
        {
            // The path is cubic segments that share their end points: 4, 7, 10... control points.
            var controlPoints = new List<Vector3>(bezierPath).ToArray();
            var points = new List<Vector3>();
            for (var start = 0; start + 3 < controlPoints.Length; start += 3)
            {
                var length = BezierMath.GetLengthSimpsons(controlPoints, start, 0f, 1f);
                // Samples at d = 0, step, 2·step and so on below the segment's length, each
                // through its own Newton search. A segment's end point is covered by the next
                // segment's d = 0 sample or by the final add.
                for (var d = 0f; d < length; d += stepLength)
                    points.Add(BezierMath.GetPositionAtDistance(controlPoints, start, d, length));
            }
            points.Add(controlPoints[controlPoints.Length - 1]);
            lineRenderer.DalSetPositions(points);
        }
    } 
}
