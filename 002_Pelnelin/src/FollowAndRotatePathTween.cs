using System.Collections.Generic;
using Pelnelin.Tween;
using static Pelnelin.Tween.Easing;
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
    
    /// <summary>
    /// Moves along the path at an even speed (time shared by length) and faces along the segment
    /// it is on.
    /// </summary>
    public static FollowAndRotatePathTween FollowPathAndRotate(Vector3 localUpVec, IList<Vector3> path, EasingFunction easingFunction)
    {
        var tween = new FollowAndRotatePathTween { pathList = path, easingFunction = easingFunction, localUpVector = localUpVec };
        for (int i = 0; i < path.Count - 1; i++)
            tween.totalDistance += Vector3.Distance(path[i], path[i + 1]);
        return tween;
    }

    /// <summary>
    /// Finds the point at the eased share of the path's length: pathLastIdx is the start of its
    /// segment, currentDistanceToIdx how far along that segment it is.
    /// </summary>
    private void Locate(float nTime)
    {
        var distance = Mathf.Clamp01(easingFunction(nTime)) * totalDistance;
        pathLastIdx = 0;
        while (pathLastIdx < pathList.Count - 2 && distance > Vector3.Distance(pathList[pathLastIdx], pathList[pathLastIdx + 1]))
        {
            distance -= Vector3.Distance(pathList[pathLastIdx], pathList[pathLastIdx + 1]);
            pathLastIdx++;
        }
        currentDistanceToIdx = distance;
        var segmentLength = Vector3.Distance(pathList[pathLastIdx], pathList[pathLastIdx + 1]);
        currentPos = Vector3.Lerp(pathList[pathLastIdx], pathList[pathLastIdx + 1], segmentLength > 0f ? distance / segmentLength : 1f);
    }
    
    /// <summary>
    /// Explicit implementation: reachable only through an IPositionTween reference.
    /// </summary>
    Vector3 IPositionTween.Update(float nTime)
    {
        Locate(nTime);
        return currentPos;
    }
    
    /// <summary>
    /// Explicit implementation: reachable only through an IRotationTween reference.
    /// </summary>
    Quaternion IRotationTween.Update(float nTime)
    {
        Locate(nTime);
        return Quaternion.LookRotation(pathList[pathLastIdx + 1] - pathList[pathLastIdx], localUpVector);
    }

    
}
