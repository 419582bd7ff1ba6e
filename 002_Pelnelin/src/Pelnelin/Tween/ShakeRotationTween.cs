/*
 * Rocks a rotation around midRotation between the amount and its inverse, making numberOfShakes
 * round trips as nTime runs from 0 to 1.
 */
using UnityEngine;

namespace Pelnelin.Tween
{
    public class ShakeRotationTween : ITween,IRotationTween
    {
        private Quaternion midRotation, shakeAmount;
        private int numberOfShakes;

        public static ShakeRotationTween Swing(Quaternion currentRotation, Quaternion amount, int numberOfShakes)
        {
            ShakeRotationTween t = new ShakeRotationTween();
            t.midRotation = currentRotation;
            t.shakeAmount = amount;
            t.numberOfShakes = numberOfShakes;
            return t;
        }

        public Quaternion Update(float nTime)
        {
            // With two shakes, nTime 0.25 gives PingPong 1, the inverse side, and nTime 0.5 gives
            // 0, back to amount.
            return midRotation * Quaternion.SlerpUnclamped(
                       shakeAmount, Quaternion.Inverse(shakeAmount), Mathf.PingPong(2 * numberOfShakes * nTime, 1));
        }
    }
}
