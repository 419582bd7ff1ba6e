/*
 * Spherically interpolates between a start and an end rotation fixed at construction. Rotate adds
 * an amount in the start's local frame, and RotateTo names the end outright.
 */
using UnityEngine;

namespace Pelnelin.Tween
{
    public class RotationTween : ITween, IRotationTween{
        private Quaternion startRot, endRot;
        private Easing.EasingFunction easingFunction;

        public static RotationTween Rotate(Quaternion currentRotation, Quaternion rotationAmount,Easing.EasingFunction easingFunction)
        {
            RotationTween tween = new RotationTween();
            tween.startRot = currentRotation;
            tween.endRot = currentRotation * rotationAmount;
            tween.easingFunction = easingFunction;
            return tween;
        }

        public static RotationTween RotateTo(Quaternion currentRotation, Quaternion targetRotation, Easing.EasingFunction easingFunction)
        {
            RotationTween tween = new RotationTween();
            tween.startRot = currentRotation;
            tween.endRot = targetRotation;
            tween.easingFunction = easingFunction;
            return tween;
        }

        public Quaternion Update(float nTime)
        {
            // SlerpUnclamped lets eased values past 1 or below 0 overshoot, so a 90 degree end at
            // eased 1.2 reaches 108 degrees.
            return Quaternion.SlerpUnclamped(startRot, endRot, easingFunction(nTime));
        }
    }
}
