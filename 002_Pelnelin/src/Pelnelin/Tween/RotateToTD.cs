/*
 * Serialized absolute rotation: GetTween turns from the current rotation to the rotation that
 * targetRotation names in Euler degrees, whatever the start was.
 */
using System;
using UnityEngine;

namespace Pelnelin.Tween {
    [Serializable]
    public class RotateToTD : TweenData {
        public Vector3 targetRotation;
        public Easing.EaseEnum easingFunction;

        public override ITween GetTween(Vector3 currentPos, Vector3 currentScale,Quaternion currentRot)
        {
            return RotationTween.RotateTo(currentRot, Quaternion.Euler(targetRotation), Easing.GetEasingFunction(easingFunction));
        }
    }
}
