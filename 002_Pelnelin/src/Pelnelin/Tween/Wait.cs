/*
 * Serialized pause step whose tween is the one shared stateless WaitTween instance.
 */
using UnityEngine;
using System;

namespace Pelnelin.Tween {
    [Serializable]
    public class Wait : TweenData {
        public override ITween GetTween(Vector3 currentPos, Vector3 currentScale, Quaternion currentRot)
        {
            return WaitTween.Instance();
        }
    }
}
