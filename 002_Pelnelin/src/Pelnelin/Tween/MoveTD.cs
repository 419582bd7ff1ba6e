/*
 * Serialized relative move: GetTween offsets the current position by movement, ignores scale and
 * rotation, and resolves the easing enum to a delegate.
 */
using System;
using UnityEngine;

namespace Pelnelin.Tween {
    [Serializable]
    public class MoveTD : TweenData {
        public Vector3 movement;
        public Easing.EaseEnum easingFunction;

        public override ITween GetTween(Vector3 currentPos, Vector3 currentScale,Quaternion currentRot) {
            return PositionTween.Move(currentPos, movement,Easing.GetEasingFunction(easingFunction));
        }
    }
}
