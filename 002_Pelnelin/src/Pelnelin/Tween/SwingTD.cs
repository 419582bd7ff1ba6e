/*
 * Serialized swing: GetTween converts amount from Euler degrees and swings the current rotation
 * out by it and back with the chosen easing.
 */
using System;
using UnityEngine;

namespace Pelnelin.Tween {
    [Serializable]
    public class SwingTD : TweenData {
        public Vector3 amount;
        public Easing.EaseEnum easingFunction;

        public override ITween GetTween(Vector3 currentPos, Vector3 currentScale, Quaternion currentRot)
        {
            return SwingTween.Swing(currentRot, Quaternion.Euler(amount), Easing.GetEasingFunction(easingFunction));
        }
    }
}
