using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Pelnelin.ZenreLin.Math;

/// <summary>
/// The two points define either a segment or an infinite line, depending on which LineMath call
/// uses them.
/// </summary>
[Serializable]
public struct Line2D
{
    public Vector2 p1;
    public Vector2 p2;
    public Vector2 MidPos => (p1 + p2) / 2;
    public Vector2 P1toP2 => p2 - p1;
    public Vector2 P2toP1 => p1 - p2;

    public Line2D(Vector2 p1, Vector2 p2)
    {
        this.p1 = p1;
        this.p2 = p2;
    }
}

[Serializable]
public struct Line3D
{
    public Vector3 p1;
    public Vector3 p2;
    public Vector3 MidPos => (p1 + p2) / 2;
    public Vector3 P1toP2 => p2 - p1;
    public Vector3 P2toP1 => p1 - p2;

    public Line3D(Vector3 p1, Vector3 p2)
    {
        this.p1 = p1;
        this.p2 = p2;
    }
}

public static class LineMath
{
    public static Vector3 GetClosestPointOnLine(Vector3 point, Vector3 lineP1, Vector3 lineP2)
    {
        // Projection onto the infinite line through both points. Equal points give a zero
        // direction, so every result is lineP2.
        var lineDir = (lineP1 - lineP2).normalized;
        return Vector3.Dot(point - lineP2,  lineDir) * lineDir + lineP2;
    }

    public static Vector3 GetClosestPointOnLineSegment(Vector3 point, Vector3 lineP1, Vector3 lineP2)
    {
        var lineDir = lineP1 - lineP2;
        // A degenerate segment would divide by zero below, so it collapses to its single point.
        if (lineDir.sqrMagnitude == 0f)
            return lineP2;
        // t is the projection fraction from lineP2 toward lineP1, clamped so the result stays on
        // the segment.
        float t = Mathf.Clamp01(Vector3.Dot(point - lineP2, lineDir) / lineDir.sqrMagnitude);
        return t * lineDir + lineP2;
    }

    #region Intersections

    /// <summary>
    /// Checks if 2 line segments are intersecting
    /// </summary>
    /// <param name="l1P1">Line 1 Point 1</param>
    /// <param name="l1P2">Line 1 Point2</param>
    /// <param name="l2P1">Line 2 Point 1</param>
    /// <param name="l2P2">Line 2 Point 2</param>
    /// <param name="includeEndPoints">If touching is considered intersetion, pass in true</param>
    public static bool AreLineSegmentsIntersecting(Vector2 l1P1, Vector2 l1P2, Vector2 l2P1, Vector2 l2P2, bool includeEndPoints)
    {
        //To avoid floating point precision issues we can add a small value
        float epsilon = 0.00001f;

        bool isIntersecting = false;

        // This is the 2D cross product of the two direction vectors; it is zero when the lines are
        // parallel or collinear.
        float denominator = (l2P2.y - l2P1.y) * (l1P2.x - l1P1.x) - (l2P2.x - l2P1.x) * (l1P2.y - l1P1.y);

        //Make sure the denominator is != 0, if not the lines are parallel
        if (denominator != 0f)
        {
            // u_a and u_b are the fractions along segment 1 and segment 2 where the infinite lines
            // cross.
            float u_a = ((l2P2.x - l2P1.x) * (l1P1.y - l2P1.y) - (l2P2.y - l2P1.y) * (l1P1.x - l2P1.x)) / denominator;
            float u_b = ((l1P2.x - l1P1.x) * (l1P1.y - l2P1.y) - (l1P2.y - l1P1.y) * (l1P1.x - l2P1.x)) / denominator;

            //Is intersecting if u_a and u_b are between 0 and 1 or exactly 0 or 1 when the lines touch at the end points
            if (includeEndPoints && (u_a >= 0f - epsilon && u_a <= 1f + epsilon && u_b >= 0f - epsilon && u_b <= 1f + epsilon))
                isIntersecting = true;
            else if(!includeEndPoints && (u_a > 0f && u_a < 1f && u_b > 0f && u_b < 1f))
                isIntersecting = true;
        }
        return isIntersecting;
    }

    /// <summary>
    /// Finds the intersection between two lines (infinite lengths)
    /// </summary>
    public static void FindLineIntersection(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, out bool lineIntersects, out bool segmentIntersects, out Vector2 intersection, out Vector2 closeP1, out Vector2 closeP2)
    {
        // ud is the cross product of the two directions; zero means the lines are parallel or
        // collinear.
        float ud = (p2.x- p1.x) * (p4.y- p3.y) - (p2.y - p1.y) * (p4.x-p3.x);
        float ua = 0f, ub = 0f;
        
         //if ud is 0 then the two lines are parallel, otherwise, they intersect
        if ( ud != 0f )
        {
            //Calculate ua and ub, the ratios along each line where they meet
            ua = ((p4.x-p3.x) * (p1.y-p3.y) - (p4.y-p3.y) * (p1.x-p3.x))/ ud ;
            // ub is used only for the segment test; the point itself is taken from line 1 with ua.
            ub = ((p2.x-p1.x) * (p1.y-p3.y) - (p2.y-p1.y) * (p1.x-p3.x))/ ud ;
        
            //Find the point of intersection
            intersection = new Vector2(p1.x + ua * (p2.x - p1.x), p1.y + ua * (p2.y - p1.y));
            
            lineIntersects = true;

            //If both ratios are between 0 and 1 the segments intersect
            if (ua is >= 0f and <= 1f && ub is >= 0f and <= 1f )
                segmentIntersects = true;
            else
                segmentIntersects = false;
        }
        else
        {
            lineIntersects = false;
            segmentIntersects = false;
            intersection = new Vector2(0, 0);
        }

        // The points of each segment closest to the meeting point: ua and ub clamped to the
        // segments (both are 0 for parallel lines).
        closeP1 = new Vector2(p1.x + Mathf.Clamp01(ua) * (p2.x - p1.x), p1.y + Mathf.Clamp01(ua) * (p2.y - p1.y));
        closeP2 = new Vector2(p3.x + Mathf.Clamp01(ub) * (p4.x - p3.x), p3.y + Mathf.Clamp01(ub) * (p4.y - p3.y));
    }

    public static bool FindLineSegmentIntersection(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, out Vector2 intersection)
    {
        // Same formula as FindLineIntersection, but it reports success only when the crossing lies
        // within both segments.
        float ud = (p2.x- p1.x) * (p4.y- p3.y) - (p2.y - p1.y) * (p4.x-p3.x);
        
         //if ud is 0 then the two lines are parallel, otherwise, they intersect
        if ( ud != 0f )
        {
            //Calculate ua and ub, the ratios along each line where they meet
            float ua = ((p4.x-p3.x) * (p1.y-p3.y) - (p4.y-p3.y) * (p1.x-p3.x))/ ud ;
            float ub = ((p2.x-p1.x) * (p1.y-p3.y) - (p2.y-p1.y) * (p1.x-p3.x))/ ud ;
        
            //Find the point of intersection
            intersection = new Vector2(p1.x + ua * (p2.x - p1.x), p1.y + ua * (p2.y - p1.y));
            
            //If both ratios are between 0 and 1 the segments intersect
            if (ua is >= 0f and <= 1f && ub is >= 0f and <= 1f )
                return true;
        }
        // Parallel lines and crossings outside the segments both report zero and false.
        intersection = new Vector2(0, 0);
        return false;
    }

    public static bool FindLineSegmentIntersection(Line2D line1, Line2D line2, out Vector2 intersection)
    {
        return FindLineSegmentIntersection(line1.p1, line1.p2, line2.p1, line2.p2, out intersection);
    }

    public static bool FindLineIntersection(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, out Vector2 intersection)
    {
        // Any lines that are not parallel meet, so only ud is checked and ub is not needed.
        float ud = (p2.x- p1.x) * (p4.y- p3.y) - (p2.y - p1.y) * (p4.x-p3.x);

        //if ud is 0 then the two lines are parallel, otherwise, they intersect
        if ( ud != 0f )
        {
            //Calculate ua, the ratio along the first line where the lines meet
            float ua = ((p4.x-p3.x) * (p1.y-p3.y) - (p4.y-p3.y) * (p1.x-p3.x)) / ud ;

            //Find the point of intersection
            intersection = new Vector2(p1.x + ua * (p2.x - p1.x), p1.y + ua * (p2.y - p1.y));

            return true;
        }
        intersection = new Vector2(0, 0);
        return false;
    }

    public static int FindLineCircleIntersections(Vector2 circleCenter, float radius, Vector2 point1, Vector2 point2, out Vector2 intersection1, out Vector2 intersection2)
    {
        // Tangency is detected with a 1e-5 tolerance, so near-tangent lines count as a single hit.
        float dist = DistancePointToLine(circleCenter, point1, point2);

        if ( System.Math.Abs(dist - radius) < 0.00001 ) {
            intersection1 = GetClosestPointOnLine(circleCenter, point1, point2);
            intersection2 = Vector2.zero;
            return 1;
        }

        if (dist > radius) {
            intersection1 = Vector2.zero;
            intersection2 = Vector2.zero;
            return 0;
        }
        
        var lineDir = (point1 - point2).normalized;
        var closestPoint = Vector2.Dot(circleCenter - point2,  lineDir) * lineDir + point2;

        // Half-chord length by Pythagoras. With radius 5 and dist 3 the hits are 4 on each side of
        // the closest point.
        float distFromClosestPointToIntersections = (float)System.Math.Sqrt((radius * radius) - (dist * dist));

        intersection1 = closestPoint + (lineDir * -1) * distFromClosestPointToIntersections;
        intersection2 = closestPoint + (lineDir)      *  distFromClosestPointToIntersections;
        
        return 2;
    }

    private static float DistancePointToLine(Vector2 point, Vector2 point1, Vector2 point2)
    {
      // Area of the parallelogram divided by the base length gives the height. Equal line points
      // divide by zero.
      return Vector3.Cross(point - point1, point - point2).magnitude / (point2 - point1).magnitude;
    }

    public static bool OnLineSegment(Vector2 lineP1, Vector2 lineP2, Vector2 point)
    {
        float lineSize = (lineP1 - lineP2).magnitude;
        float distanceP1 = (point - lineP1).magnitude;
        float distanceP2 = (point - lineP2).magnitude;

        // A point farther than the segment length from either end cannot be between the ends.
        if (distanceP1 > lineSize || distanceP2 > lineSize)
            return false;
        
        var lineDir = (lineP1 - lineP2).normalized;
        var closestPoint = Vector2.Dot(point - lineP2,  lineDir) * lineDir + lineP2;

        // Besides being within range of both ends, the point must lie within 1e-4 of the line
        // itself.
        if (distanceP1 <= lineSize && distanceP2 <= lineSize && (point - closestPoint).magnitude < 0.0001f)
            return true;

        return false;
    }

    public static int FindLineSegmentCircleIntersections(Vector2 circleCenter, float radius, Vector2 p1, Vector2 p2, out Vector2 intersection1, out Vector2 intersection2)
    {
        int lineCount = FindLineCircleIntersections(circleCenter, radius, p1, p2, out intersection1, out intersection2);
        int count = 0;

        // Line hits that fall outside the segment are zeroed, but a kept second hit stays in
        // intersection2 even when the first is dropped.
        if (lineCount >= 1 && OnLineSegment(p1, p2, intersection1))
            count++;
        else
            intersection1 = Vector2.zero;

        if (lineCount >= 2 && OnLineSegment(p1, p2, intersection2))
            count++;
        else
            intersection2 = Vector2.zero;

        return count;
    }

    public static bool AreLineSegmentCircleIntersecting(Vector2 circleCenter, float radius, Vector2 p1, Vector2 p2)
    {
        return FindLineSegmentCircleIntersections(circleCenter, radius, p1, p2, out Vector2 intersection1, out Vector2 intersection2) != 0;
    }

    #endregion



    #region Bentley Ottmann Algorithm (Sweep Line)

    public static bool IsLinesIntersecting(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, out List<Vector2> intersection)
    {
        intersection = new List<Vector2>();

        // Each flag says which side of one segment an endpoint of the other segment lies on.
        // Opposite sides for both pairs means a proper crossing.
        bool p1Side = ClockwiseFinder(p1, p3, p4);
        bool p2Side = ClockwiseFinder(p2, p3, p4);
        bool p3Side = ClockwiseFinder(p1, p2, p3);
        bool p4Side = ClockwiseFinder(p1, p2, p4);

        if (p1Side != p2Side && p3Side != p4Side) {
            FindLineIntersection(p1, p2, p3, p4, out Vector2 interPoint);
            intersection.Add(interPoint);
            return true;
        }

        // These fallbacks accept an endpoint that lies on the other segment: on its line and
        // inside its box.
        if (IsPointOnSegment(p1, p3, p4)) {
            intersection.Add(p1);
            return true;
        }

        if (IsPointOnSegment(p2, p3, p4)) {
            intersection.Add(p2);
            return true;
        }

        if (IsPointOnSegment(p3, p1, p2)) {
            intersection.Add(p3);
            return true;
        }

        if (IsPointOnSegment(p4, p1, p2)) {
            intersection.Add(p4);
            return true;
        }
        return false;
    }

    private static bool IsPointOnSegment(Vector2 point, Vector2 a, Vector2 b) =>
        ((b.x - a.x) * (point.y - a.y)) - ((b.y - a.y) * (point.x - a.x)) == 0 &&
        Mathf.Min(a.x, b.x) <= point.x && point.x <= Mathf.Max(a.x, b.x) && Mathf.Min(a.y, b.y) <= point.y && point.y <= Mathf.Max(a.y, b.y);

    public static bool ClockwiseFinder(Vector2 p1, Vector2 p2, Vector2 p3)
    {
        // Sign of the cross product of (p2 - p1) and (p3 - p1). True means strictly
        // counter-clockwise in a y-up frame. Collinear points give false.
        return (((p3.y - p1.y) * (p2.x - p1.x)) - ((p2.y - p1.y) * (p3.x - p1.x))) > 0;
    }

    private static bool isPointOnLineSegment(Vector2 point, LineSegment lineSegment)
    {
        // Distance to the infinite line through the segment, not to the segment itself.
        var lineDir   = (lineSegment.p1 - lineSegment.p2).normalized;
        var lineToPoint = Vector2.Dot(point - lineSegment.p2,  lineDir) * lineDir + lineSegment.p2;
        return Vector2.Distance(point, lineToPoint) <= 0.00001f;
    }

    public struct LinePoint
    {
        public LineSegment lineSegmentOfPoint;
        public Vector2 point;
        /// <summary>
        /// if false, it's right
        /// </summary>
        public bool isLeft;

        public LinePoint(LineSegment lineSegmentOfPoint, Vector2 point, bool isLeft)
        {
            this.lineSegmentOfPoint = lineSegmentOfPoint;
            this.point           = point;
            this.isLeft          = isLeft;
        }
    }

    public class LineSegment
    {
        public Vector2 p1;
        public Vector2 p2;
        public int sweepIndex;
    }


    // sorted based on xPos (yPos is used to break ties only when xPos is same)
    //create an std::vector<LinePoint> call it linePoints
    public static List<Vector2> SweepLineAlgorithm(List<Line2D> lines)
    {
        if (lines.Count <= 1)
            return null;

        List<LinePoint> linePoints = new List<LinePoint>();

        for (int n = 0; n < lines.Count; n++)
        {
            Line2D line = lines[n];
            LineSegment lineSegment = new LineSegment
            {
                p1 = line.p1,
                p2 = line.p2,
                sweepIndex = n,
            };
            // The end that comes first in the sort below is the left one.
            bool p1IsLeft = line.p1.x < line.p2.x || (line.p1.x == line.p2.x && line.p1.y < line.p2.y);
            linePoints.Add(new LinePoint(lineSegment, line.p1, p1IsLeft));
            linePoints.Add(new LinePoint(lineSegment, line.p2, !p1IsLeft));
        }

        // Ordered by x, with y breaking ties.
        linePoints.Sort((p1, p2) =>
        {
            int n = p1.point.x.CompareTo(p2.point.x);
            return n == 0 ? p1.point.y.CompareTo(p2.point.y) : n;
        });

        //now create a std::map<int, Vec2> call it intersectionPoints
        //key = sweepIndex,pos
        Dictionary<int, Vector2> intersectionPoints = new Dictionary<int, Vector2>();
        List<LineSegment> yslist = new List<LineSegment>();
        //loop through the sorted linePoints
        for (int iter = 0; iter < linePoints.Count; iter++)
        {
            LinePoint linePoint = linePoints[iter];

            //if linePoint isRight then
            if (!linePoint.isLeft)
            {
    
                //for int i = 0; i < yslist.size()  if yslist[i].sweepIndex == linePoint.lineSegmentOfPoint.sweepIndex then
                for (int i = 0; i < yslist.Count; i++)
                {
                    // The right endpoint is stored only for a line that found no crossing.
                    if (yslist[i].sweepIndex == linePoint.lineSegmentOfPoint.sweepIndex)
                    {
                        //first lineSegment
                        yslist.RemoveAt(i);
                        //set intersectionPoints[linePoint.lineSegmentOfPoint.sweepIndex] to linePoint.point
                        intersectionPoints.TryAdd(linePoint.lineSegmentOfPoint.sweepIndex, linePoint.point);
                        break;
                    }
                }
            }
            else
            {
                //insert linePoint.lineSegmentOfPoint into yslist while maintaining order. The lines order is decided by checking which lines are above the other line.
                //the comparison function will start from i = 0 and will continue upwards until yslist[i] or linePoint.lineSegmentOfPoint is not on lineSegment.
                int lineIndex = 0;
                //for int i = 0; i < yslist.size() i++
                for (int i = 0; i < yslist.Count; i++)
                {
                    //if yslist[i] is not on lineSegment, then stop, increase i by 1 and continue.
                    if (!isPointOnLineSegment(linePoint.point, yslist[i]))
                    {
                        // After the break, i is only used to set lineIndex, so the insert position
                        // is one past the first segment that misses the point. If every segment
                        // contains the point, it stays 0.
                        i++;
                        lineIndex = i;
                        break;
                    }
                }
                // The new segment is in the list below too, and is not tested against itself.
                yslist.Insert(lineIndex, linePoint.lineSegmentOfPoint);
    
                //check if the line intersects any of the lines in the yslist, if so then calculate the intersection point
                //and add the intersection point to intersectionPoints
                //by adding yslist[i].sweepIndex = linePoint.lineSegmentOfPoint.sweepIndex to key and calculate its value (intersection point) and add it to the map.
                //for int i = 0; i < yslist.size()
                for (int i = 0; i < yslist.Count; i++)
                {
                    //intsPoint is output, if output is false then, it isn't intersecting.
                    if (yslist[i] != linePoint.lineSegmentOfPoint && IsLinesIntersecting(linePoint.lineSegmentOfPoint.p1, linePoint.lineSegmentOfPoint.p2, yslist[i].p1, yslist[i].p2, out List<Vector2> intsPoint))
                    {
                        //check if the map contains the sweepIndex right here but not if it's overwriting an already existing value and skip it, because that means it has already been computed.
                        if (intersectionPoints.TryGetValue(linePoint.lineSegmentOfPoint.sweepIndex, out Vector2 lpIntersection))
                            intersectionPoints[linePoint.lineSegmentOfPoint.sweepIndex] = insertionSortPoints(intsPoint, lpIntersection)[0];
                        else
                            intersectionPoints[linePoint.lineSegmentOfPoint.sweepIndex] = insertionSortPoints(intsPoint, linePoint.lineSegmentOfPoint.p1)[0];

                        if (intersectionPoints.TryGetValue(yslist[i].sweepIndex, out Vector2 ylsIntersection))
                            intersectionPoints[yslist[i].sweepIndex] = insertionSortPoints(intsPoint, ylsIntersection)[0];
                        else
                            intersectionPoints[yslist[i].sweepIndex] = insertionSortPoints(intsPoint, yslist[i].p1)[0];
                    }
                }
            }
        }

        return intersectionPoints.Values.ToList();
    }

    #endregion

    public static List<Vector2> FindLineSegmentIntersectionsN(List<Line2D> lines)
    {
        float epsilon = 0.00001f;

        // Every pair is tested twice, once from each side, so each line gets its own crossing
        // list.
        var intersectionPointsPerLine = new List<Vector2>[lines.Count];
        for (int i = 0; i < lines.Count; i++)
        {
            intersectionPointsPerLine[i] = new List<Vector2>();
            for (int n = 0; n < lines.Count; n++)
            {
                if (i == n)
                    continue;

                if (FindLineSegmentIntersection(lines[i], lines[n], out Vector2 intersect))
                {
                    intersectionPointsPerLine[i].Add(intersect);
                }
            }
        }

        HashSet<Vector2> uniquePoints = new HashSet<Vector2>();
        //Sort points and add to list
        for(int i = 0; i < lines.Count; i++)
        {
            var line = lines[i];
            var pointsOnLine = intersectionPointsPerLine[i];

            //If intersections found for this line then sort
            if (pointsOnLine.Count > 0)
            {
                // Sorts this line's crossings by distance from its p1 so they are in path order.
                pointsOnLine = insertionSortPoints(pointsOnLine, line.p1);
            }

            //if this is not the first line or last line then
            if (i != 0 && i != lines.Count - 1)
            {
                //if this is the first detected intersection then add the p1, and if this is the last detected intersection then add the p2 as well
                bool first = true;
                foreach(var point in pointsOnLine)
                {
                    // HashSet compares points exactly, so crossings that differ by float error are
                    // kept as separate points.
                    // The line's start goes before its first crossing, even one its neighbour added.
                    if (first && (point - line.p1).magnitude > epsilon)
                    {
                        uniquePoints.Add(line.p1);
                    }
                    first = false;
                    uniquePoints.Add(point);
                }

                uniquePoints.Add(line.p2);
            }
            else if (i == 0 && pointsOnLine.Count > 0) //add last point if first line
            {
                foreach(var point in pointsOnLine)
                    uniquePoints.Add(point);
                
                uniquePoints.Add(line.p2);
            }
            else if (i == lines.Count - 1 && pointsOnLine.Count > 0) //add first point since last line
            {
                uniquePoints.Add(line.p1);

                foreach(var point in pointsOnLine)
                    uniquePoints.Add(point);
            }
            else //Case where it doesn't intersect but still the first and last one
            {
                uniquePoints.Add(line.p1);
                uniquePoints.Add(line.p2);
            }
        }

        // HashSet enumeration order is not guaranteed, so the path order built above is not
        // ensured in the returned list.
        return uniquePoints.ToList();
    }


    /// <summary>
    /// Insertion sort is most efficient on small arrays
    /// </summary>
    private static List<Vector2> insertionSortPoints(List<Vector2> points, Vector2 p1)
    {
        // Swaps each point forward when it is closer to p1 than the one before it, then restarts
        // from the start. This sorts the list in place and returns the same list.
        for (int n = 1; n < points.Count; n++)
        {
            var p = points[n];
            var p1p = p1 - p;
            var p2p = p1 - points[n - 1];

            if (p1p.sqrMagnitude < p2p.sqrMagnitude)
            {
                points.RemoveAt(n);
                points.Insert(n - 1, p);
                n = 0;
            }
        }

        return points;
    }
}
