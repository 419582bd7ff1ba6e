/*
 * Interpolates a position between a start and an end captured when the tween is built. Move treats
 * its argument as an offset, and MoveTo treats it as an absolute target.
 */
using UnityEngine;

namespace Pelnelin.Tween
{
    public class PositionTween : ITween,IPositionTween {
        private Vector3 startPos, endPos;
        private Easing.EasingFunction easingFunction;

        public static PositionTween Move(Vector3 currentPos, Vector3 movement,Easing.EasingFunction easingFunction) {
            PositionTween t = new PositionTween();
            t.startPos = currentPos;
            t.endPos = currentPos + movement;
            t.easingFunction = easingFunction;
            return t;
        }

        public static PositionTween MoveTo(Vector3 currentPos, Vector3 targetPos, Easing.EasingFunction easingFunction)
        {
            PositionTween t = new PositionTween();
            t.startPos = currentPos;
            t.endPos = targetPos;
            t.easingFunction = easingFunction;
            return t;
        }

        public Vector3 Update(float nTime) {
            // LerpUnclamped lets easings that leave 0..1 overshoot: from (0,0,0) to (2,0,0), eased
            // 0.5 gives (1,0,0) and eased 1.1 gives (2.2,0,0).
            return Vector3.LerpUnclamped(startPos, endPos,easingFunction(nTime));
        }
    }
}
