using Pelnelin.Tween;
using Pelnelin.Tween.Easing;
using UnityEngine;

/// <summary>
/// A tween that gives a position from a normalized time.
/// </summary>
public class BezierTween : ITween, IPositionTween
{
    private EasingFunction easingFunction;
    private Vector3[] points;

    public static BezierTween FollowBezierPath(Vector3[] points, EasingFunction easingFunction)
    {
        return null;
    }
    
    /// <summary>
    /// Overload for a single segment given as four control points.
    /// </summary>
    public static BezierTween FollowBezierPath(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, EasingFunction easingFunction)
    {
        return null;
    }
    
    public Vector3 Update(float nTime)
    {
        return Vector3.zero;
    }
}
