/*
 * Polls an Animator layer and returns 1 from the call after the trigger point of the watched
 * state's current loop until that loop ends; otherwise it returns 0.
 */
using UnityEngine;

namespace ZenreLin.ValueListener
{
    /// <summary>
    /// A struct holding its own state in eventLoop, so Listen has to be called on the same stored
    /// instance each frame. animationState is compared with fullPathHash.
    /// </summary>
    public struct AnimationListener
    {
        public AnimationListener(int animationState, float triggerNormalizedTime, int layer = 0)
        {
            eventLoop = 0;
            this.animationState = animationState;
            this.triggerNormalizedTime = triggerNormalizedTime;
            this.layer = layer;
        }

        public int Listen(Animator animator)
        {
            var currentAnimatorStateInfo = animator.GetCurrentAnimatorStateInfo(layer);
            int result;
            if (currentAnimatorStateInfo.fullPathHash != animationState)
            {
                // Leaving the state clears the mark, so re-entering the state starts over.
                eventLoop = 0;
                result = 0;
            }
            else
            {
                float normalizedTime = currentAnimatorStateInfo.normalizedTime;
                // normalizedTime counts loops in its integer part; eventLoop holds the loop
                // boundary up to which the trigger stays reported.
                if (normalizedTime < eventLoop)
                {
                    result = 1;
                }
                else
                {
                    if (normalizedTime % 1f >= triggerNormalizedTime)
                    {
                        // The trigger time is read within the current loop. Arms until the next
                        // loop boundary; for example, at time 1.3 with trigger 0.3 it returns 1
                        // until 2.0.
                        eventLoop = (int)normalizedTime + 1;
                    }

                    result = 0;
                }
            }

            return result;
        }

        public int eventLoop;

        public int animationState;

        public float triggerNormalizedTime;

        public int layer;
    }
}
