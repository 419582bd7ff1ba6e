/*
 * Swings a rotation out to start times amount and back once as nTime runs from 0 to 1, easing each
 * half.
 */
using Pelnelin.Tween;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Pelnelin.Tween
{
    public class SwingTween : ITween,IRotationTween
    {

        Quaternion startRotation, endRotation;
        Quaternion midRotation;
        Easing.EasingFunction easingFunction;

        public static SwingTween Swing(Quaternion currentRotation, Quaternion amount, [System.Runtime.InteropServices.Optional] Easing.EasingFunction easingFunction) 
        {
            SwingTween t = new SwingTween();
			t.startRotation = currentRotation;
            t.midRotation = currentRotation * amount;
            t.endRotation = currentRotation;
            // Without an easing the swing runs linearly.
            t.easingFunction = easingFunction ?? (x => x);
            return t;
        }

        public Quaternion Update(float nTime)
        {
            // PingPong(nTime, 0.5) * 2 folds time: 0 gives 0, 0.25 gives 0.5, 0.5 gives 1 at the
            // far point, and 1 gives 0 back at the start.
            return Quaternion.SlerpUnclamped(
                startRotation,
                midRotation,
                easingFunction(Mathf.PingPong(nTime, 0.5f) * 2));
        }
    }
}
