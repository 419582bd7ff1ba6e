/*
 * Picks an easing curve by enum value and returns it as a delegate that callers apply to
 * normalized time. The quad, cubic and sine curves stay within [0, 1], the back curves leave it
 * mid-run, and OutBounce is a named piecewise method rather than a lambda.
 */
using UnityEngine;

namespace Pelnelin.Tween
{
    /// <summary>
    /// Easing curves: each maps a normalized time in [0, 1] to eased progress, 0 at the start and
    /// 1 at the end (Back overshoots on the way).
    /// </summary>
    public static class Easing
    {
        public delegate float EasingFunction(float t);

        public enum EaseEnum
        {
            Linear,
            InQuad,
            OutQuad,
            InOutQuad,
            InCubic,
            OutCubic,
            InOutCubic,
            InSine,
            OutSine,
            InOutSine,
            InBack,
            OutBack,
            OutBounce,
        }

        public static EasingFunction GetEasingFunction(EaseEnum ease)
        {
            switch (ease)
            {
                case EaseEnum.InQuad: return t => t * t;
                case EaseEnum.OutQuad: return t => t * (2f - t);
                // The halves meet at 0.5, where both give 0.5; t = 0.25 gives 0.125 and t = 0.75
                // gives -1 + 2.5 * 0.75 = 0.875.
                case EaseEnum.InOutQuad: return t => t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                case EaseEnum.InCubic: return t => t * t * t;
                case EaseEnum.OutCubic: return t => 1f - Mathf.Pow(1f - t, 3f);
                case EaseEnum.InOutCubic: return t => t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
                case EaseEnum.InSine: return t => 1f - Mathf.Cos(t * Mathf.PI / 2f);
                case EaseEnum.OutSine: return t => Mathf.Sin(t * Mathf.PI / 2f);
                case EaseEnum.InOutSine: return t => -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
                // It dips below zero before rising: t = 0.5 gives 0.3377 - 0.4254 ≈ -0.088, and t
                // = 1 gives exactly 1.
                case EaseEnum.InBack: return t => 2.70158f * t * t * t - 1.70158f * t * t;
                case EaseEnum.OutBack: return t => 1f + 2.70158f * Mathf.Pow(t - 1f, 3f) + 1.70158f * Mathf.Pow(t - 1f, 2f);
                case EaseEnum.OutBounce: return OutBounce;
                // Linear and any value not listed fall through to the identity curve.
                default: return t => t;
            }
        }

        private static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            // The assignment in the parentheses runs first, so the second t is already shifted and
            // the term squares it; at t = 1.5 / d this gives 0.75.
            if (t < 2f / d) return n * (t -= 1.5f / d) * t + 0.75f;
            if (t < 2.5f / d) return n * (t -= 2.25f / d) * t + 0.9375f;
            return n * (t -= 2.625f / d) * t + 0.984375f;
        }
    }
}
