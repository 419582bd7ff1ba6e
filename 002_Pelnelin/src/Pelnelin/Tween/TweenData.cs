/*
 * Base for serialized tween steps: each has a duration and builds its ITween from the current
 * pose.
 */
using UnityEngine;

namespace Pelnelin.Tween
{
    [System.Serializable]
    public abstract class TweenData
    {
        public float duration;

        public abstract ITween GetTween(Vector3 currentPos, Vector3 currentScale, Quaternion currentRot);
    }
}
