/*
 * Serialized absolute scale: GetTween interpolates from the current scale to targetScale with the
 * chosen easing and ignores position and rotation.
 */
using System;
using UnityEngine;

namespace Pelnelin.Tween {
    [Serializable]
    public class ScaleToTD : TweenData {
        public Vector3 targetScale;
        public Easing.EaseEnum easingFunction;
        public override ITween GetTween(Vector3 currentPos, Vector3 currentScale, Quaternion currentRot)
        {
            return ScaleTween.ScaleTo(currentScale, targetScale, Easing.GetEasingFunction(easingFunction));
        }
    }
}
