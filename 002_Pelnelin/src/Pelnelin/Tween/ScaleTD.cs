/*
 * Serialized scale: GetTween passes the current scale and the scale field to ScaleTween.Scale,
 * which takes that field as the end scale.
 */
using System;
using UnityEngine;

namespace Pelnelin.Tween {
    [Serializable]
    public class ScaleTD : TweenData {
        public Vector3 scale;
        public Easing.EaseEnum easingFunction;

        public override ITween GetTween(Vector3 currentPos, Vector3 currentScale, Quaternion currentRot)
        {
            return ScaleTween.Scale(currentScale, scale,Easing.GetEasingFunction(easingFunction));
        }
    }
}
