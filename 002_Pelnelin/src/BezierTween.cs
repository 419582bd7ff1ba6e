using BelmeLia.Templates.Spline;
using Pelnelin.Tween;
using static Pelnelin.Tween.Easing;
using UnityEngine;

/// <summary>
/// A tween that gives a position from a normalized time, along cubic Bezier segments that share
/// their end points (4, 7, 10... control points), each taking an equal share of the time.
/// </summary>
public class BezierTween : ITween, IPositionTween
{
    private EasingFunction easingFunction;
    private Vector3[] points;

    public static BezierTween FollowBezierPath(Vector3[] points, EasingFunction easingFunction)
    {
        return new BezierTween { points = points, easingFunction = easingFunction };
    }
    
    /// <summary>
    /// Overload for a single segment given as four control points.
    /// </summary>
    public static BezierTween FollowBezierPath(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, EasingFunction easingFunction)
    {
        return FollowBezierPath(new[] { p0, p1, p2, p3 }, easingFunction);
    }
    
    public Vector3 Update(float nTime)
    {
        int segments = (points.Length - 1) / 3;
        float scaled = Mathf.Clamp01(easingFunction(nTime)) * segments;
        int segment = Mathf.Min((int)scaled, segments - 1);
        return BezierMath.GetPoint(points, segment * 3, scaled - segment);
    }
}
