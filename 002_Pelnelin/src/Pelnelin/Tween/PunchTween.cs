using UnityEngine;

namespace Pelnelin.Tween
{
    /// <summary>
    /// Moves out by the movement and back to the start within one run: the eased way out takes the
    /// first half, the way back the second.
    /// </summary>
    public class PunchMoveTween : ITween, IPositionTween
    {
        private Vector3 startPos, movement;
        private Easing.EasingFunction easingFunction;

        public static PunchMoveTween PunchMove(Vector3 currentPos, Vector3 movement, Easing.EasingFunction easingFunction)
        {
            return new PunchMoveTween { startPos = currentPos, movement = movement, easingFunction = easingFunction };
        }

        public Vector3 Update(float nTime)
        {
            return startPos + movement * easingFunction(Mathf.PingPong(nTime, 0.5f) * 2);
        }
    }

    /// <summary>Grows by the scale amount and back to the start scale within one run, like PunchMoveTween.</summary>
    public class PunchScaleTween : ITween, IScaleTween
    {
        private Vector3 startScale, scaleAmount;
        private Easing.EasingFunction easingFunction;

        public static PunchScaleTween PunchScale(Vector3 currentScale, Vector3 scaleAmount, Easing.EasingFunction easingFunction)
        {
            return new PunchScaleTween { startScale = currentScale, scaleAmount = scaleAmount, easingFunction = easingFunction };
        }

        public Vector3 Update(float nTime)
        {
            return startScale + scaleAmount * easingFunction(Mathf.PingPong(nTime, 0.5f) * 2);
        }
    }
}
