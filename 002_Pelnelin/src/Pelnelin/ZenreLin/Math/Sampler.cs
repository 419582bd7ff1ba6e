using System.Collections.Generic;
using UnityEngine;

namespace Pelnelin.ZenreLin.Math;

/// <summary>
/// Walks along a path by distance. currentIdx is the segment start and t is the fraction of the way
/// to the next point.
/// </summary>
public class Sampler<T>
{
    public DistanceFunc distanceFunc;
    public LerpFunc     lerpFunc;
    
    public float currentDistanceToIdx = 0;
    public int   currentIdx   = 0;
    public T     currentValue;
    public float t            = 0;

    /// <summary>
    /// You can use this both for spline and simple path list
    /// </summary>
    /// <param name="movement">Always use a positive vector</param>
    public bool Move(IList<T> path, float movement)
    {
        // Finished once t reaches exactly 1 on the last point, or when the index has run past the
        // end.
        if ((t == 1 && currentIdx == path.Count - 1) || currentIdx >= path.Count)
            return false;

        currentValue = path[currentIdx];
        // Index currentIdx + 1 wraps to 0 at the last point, so the last segment leads back to
        // path[0].
        var segmentLength = distanceFunc(currentValue, path[IdxMath.RepeatIdx(currentIdx + 1, path.Count)]);
        // While the movement reaches past the end of this segment, the state moves on to the next
        // point.
        while (segmentLength - currentDistanceToIdx < movement)
        {
            movement -= segmentLength - currentDistanceToIdx;

            // If movement is larger than path than skip the rest
            if (currentIdx >= path.Count - 1)
            {
                MoveToEnd(path);
                return false;
            }

            currentIdx++;
            currentDistanceToIdx = 0;
            currentValue = path[currentIdx];
            segmentLength = distanceFunc(currentValue, path[IdxMath.RepeatIdx(currentIdx + 1, path.Count)]);
        }

        // Zero movement reports false even when the state changed inside the loop.
        if (movement == 0)
        {
            return false;
        }

        // currentDistanceToIdx Control
        {
            // With a segment length of 4, currentDistanceToIdx 1 and movement 2, t = 3 / 4 = 0.75.
            currentDistanceToIdx += movement;
            t = currentDistanceToIdx / segmentLength;
        }


        return true;
    }

    public bool MoveBack(IList<T> path, float movement)
    {
        if ((t == 0 && currentIdx == 0) || currentIdx < 0)
            return false;

        currentValue = path[currentIdx];
        // Mirror of Move: while the movement reaches back past the start of this segment, the
        // state moves on to the previous point, whose segment ends at this one.
        while (currentDistanceToIdx < movement)
        {
            movement -= currentDistanceToIdx;

            // If movement is larger than path than skip the rest
            if (currentIdx <= 0)
            {
                MoveToStart(path);
                return false;
            }

            currentIdx--;
            currentValue = path[currentIdx];
            currentDistanceToIdx = distanceFunc(currentValue, path[IdxMath.RepeatIdx(currentIdx + 1, path.Count)]);
        }

        if (movement == 0)
        {
            return false;
        }

        // currentDistanceToIdx Control
        {
            // t is taken on the segment that starts at path[currentIdx]: with a segment length of
            // 4, currentDistanceToIdx 3 and movement 2, t = 1 / 4 = 0.25.
            currentDistanceToIdx -= movement;
            t = currentDistanceToIdx / distanceFunc(currentValue, path[IdxMath.RepeatIdx(currentIdx + 1, path.Count)]);
        }

        return true;
    }

    public void MoveToStart(IList<T> path)
    {
        currentValue = path[0];
        currentIdx = 0;
        currentDistanceToIdx = 0;
        t = 0;
    }

    /// <summary>
    /// The end distance is measured from the last point back to path[0], matching the wrapping
    /// segment in Move.
    /// </summary>
    public void MoveToEnd(IList<T> path)
    {
        currentValue = path[path.Count - 1];
        currentIdx = path.Count - 1;
        currentDistanceToIdx = distanceFunc(path[path.Count - 1], path[0]);
        t = 1;
    }

    /// <summary>
    /// DistanceFunc must return a length greater than zero, because t is computed by dividing by
    /// it.
    /// </summary>
    public delegate float DistanceFunc(T t1, T t2);
    public delegate T     LerpFunc(T t1, T t2, float t);
}
