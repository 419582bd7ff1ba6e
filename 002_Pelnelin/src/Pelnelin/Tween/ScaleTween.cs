/*
 * Interpolates a scale vector between a start captured at construction and an end. Scale and
 * ScaleTo both store their second argument unchanged as the end scale.
 */
using UnityEngine;

namespace Pelnelin.Tween
{
    public class ScaleTween : ITween,IScaleTween
    {
        private Vector3 startScale, endScale;
        private Easing.EasingFunction easingFunction;

        public static ScaleTween Scale(Vector3 currentScale, Vector3 scaleAmount,Easing.EasingFunction easingFunction) 
        {
            ScaleTween t = new ScaleTween();
            t.startScale = currentScale;
            t.endScale = scaleAmount;
            t.easingFunction = easingFunction;
            return t;
        }

        public static ScaleTween ScaleTo(Vector3 currentScale, Vector3 targetScale, Easing.EasingFunction easingFunction)
        {
            ScaleTween t = new ScaleTween();
            t.startScale = currentScale;
            t.endScale = targetScale;
            t.easingFunction = easingFunction;
            return t;
        }

        public Vector3 Update(float nTime) {
            // The lerp is unclamped, so easings past 1 overshoot: from (1,1,1) to (2,2,2), eased
            // 1.1 gives (2.1,2.1,2.1).
            return Vector3.LerpUnclamped(startScale,endScale,easingFunction(nTime));
        }
    }
}
