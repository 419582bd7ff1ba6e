/*
 * Serialized axis rotation: GetTween turns the current rotation by angle degrees about axis, in
 * the current rotation's local frame, with the chosen easing.
 */
using System;
using UnityEngine;

namespace Pelnelin.Tween {
    [Serializable]
    public class RotateAxisTD : TweenData {
        public float angle;
        public Vector3 axis;
        public Easing.EaseEnum easingFunction;

        public override ITween GetTween(Vector3 currentPos, Vector3 currentScale, Quaternion currentRot)
        {
            return AxisRotation.Rotate(currentRot, angle, axis, Easing.GetEasingFunction(easingFunction));
        }
    }
}
