/*
 * Serialized relative rotation: GetTween converts rotationAmount from Euler degrees and applies it
 * on top of the current rotation, so the amount acts in local space.
 */
using System;
using UnityEngine;

namespace Pelnelin.Tween {
    [Serializable]
    public class RotateTD : TweenData {
        public Vector3 rotationAmount;
        public Easing.EaseEnum easingFunction;

        public override ITween GetTween(Vector3 currentPos, Vector3 currentScale, Quaternion currentRot)
        {
            RotationTween tween = 
                RotationTween.Rotate(currentRot, Quaternion.Euler(rotationAmount),Easing.GetEasingFunction(easingFunction));
            return tween;
        }
    }
}
