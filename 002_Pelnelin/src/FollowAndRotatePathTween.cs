using System.Collections.Generic;
using Pelnelin.Tween;
using Pelnelin.Tween.Easing;
using UnityEngine;

/// <summary>
/// A path tween that supplies both a position and a rotation through separate interface
/// implementations.
/// </summary>
public class FollowAndRotatePathTween:ITween,IPositionTween,IRotationTween
{
    IList<Vector3> pathList;
    EasingFunction easingFunction;
    float totalDistance;
    /// <summary>
    /// The up vector used when building the rotation, in local space.
    /// </summary>
    Vector3 localUpVector;

    int pathLastIdx;
    public Vector3 currentPos;
    public float currentDistanceToIdx;
    
    public static FollowAndRotatePathTween FollowPathAndRotate(Vector3 localUpVec, IList<Vector3> path, EasingFunction easingFunction)
    {
        return null;
    }
    
    /// <summary>
    /// Explicit implementation: reachable only through an IPositionTween reference.
    /// </summary>
    Vector3 IPositionTween.Update(float nTime)
    {
        return Vector3.zero;
    }
    
    /// <summary>
    /// Explicit implementation: reachable only through an IRotationTween reference.
    /// </summary>
    Quaternion IRotationTween.Update(float nTime)
    {
        return default(Quaternion);
    }

    
}
