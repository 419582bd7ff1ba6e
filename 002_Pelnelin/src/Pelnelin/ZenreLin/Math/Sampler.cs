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
        while ((currentDistanceToIdx + distanceFunc(currentValue, path[IdxMath.RepeatIdx(currentIdx + 1, path.Count)]) * (1 - t)) < movement)
        {
            movement -= currentDistanceToIdx + (distanceFunc(currentValue, path[IdxMath.RepeatIdx(currentIdx + 1, path.Count)]) * (1 - t));
            // The recursive call with movement 1 is what moves the state on to the next point.
            Move(path, 1);
            currentValue = path[currentIdx];

            // If movement is larger than path than skip the rest
            if (currentIdx >= path.Count-1 && currentDistanceToIdx < movement)
            {
                MoveToEnd(path);
                return false;
            }
        }

        // Zero movement reports false even when the state changed inside the loop.
        if (movement == 0)
        {
            return false;
        }

        // currentDistanceToIdx Control
        {
            // With a segment length of 4, currentDistanceToIdx 1 and movement 2, t = 3 / 4 = 0.75.
            t = (currentDistanceToIdx + movement) / distanceFunc(currentValue, path[IdxMath.RepeatIdx(currentIdx + 1, path.Count)]);
            if (t > 1)
            {
                currentDistanceToIdx += (1 - t) * distanceFunc(currentValue, path[IdxMath.RepeatIdx(currentIdx + 1, path.Count)]);
                t = 1;
            }
            else
            {
                currentDistanceToIdx += movement;
            }
        }


        return true;
    }

    public bool MoveBack(IList<T> path, float movement)
    {
        if ((t == 0 && currentIdx == 0) || currentIdx < 0)
            return false;

        currentValue = path[currentIdx];
        // Mirror of Move, but the loop uses the distance to the previous point while t is computed
        // from the next point.
        while (currentDistanceToIdx - (distanceFunc(currentValue, path[IdxMath.RepeatIdx(currentIdx - 1, path.Count)]) * (t)) < movement)
        {
            movement -= currentDistanceToIdx - (distanceFunc(currentValue, path[IdxMath.RepeatIdx(currentIdx - 1, path.Count)]) * t);
            MoveBack(path, 1);
            currentValue = path[currentIdx];

            // If movement is larger than path than skip the rest
            if (currentIdx <= 0 && currentDistanceToIdx + movement > distanceFunc(currentValue, path[IdxMath.RepeatIdx(currentIdx + 1, path.Count)]))
            {
                MoveToStart(path);
                return false;
            }
        }

        if (movement == 0)
        {
            return false;
        }

        // currentDistanceToIdx Control
        {
            // [1.0, 0.0] Works - when moving backwards it 'reverses' t
            // So the first value of t represents the value that would be on the 'path[currentIdx]' and the value of t when t = 0 then that would be it would be on the 'path[currentIdx - 1]'
            t = (currentDistanceToIdx - movement) / distanceFunc(currentValue, path[IdxMath.RepeatIdx(currentIdx + 1, path.Count)]);
            if (t < 0)
            {
                // A negative t wraps the distance into the previous segment, for example t = -0.25
                // over length 4 gives 3.
                currentDistanceToIdx = (t + 1) * distanceFunc(currentValue, path[IdxMath.RepeatIdx(currentIdx + 1, path.Count)]);
            }
            else
            {
                currentDistanceToIdx -= movement;
            }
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
