/*
 * Component that wraps an Animator and an optional IK listener, forwarding play, trigger and
 * normalized-time calls to the Animator by integer state or parameter id.
 */
using System;using System;
using UnityEngine;
using Pelnelin.Ecs;
using ZenreLin;

namespace Pelnelin.SelsaNex.SerializedComponents
{
    public struct AnimatorComp : IComponent, IOnInspectorGUI
    {
        public Animator animator;
        public IKListenerMono ikListener;

        public void Play(int stateName) => animator.Play(stateName);
        /// <summary>
        /// Takes nTime before layer, while Animator.Play takes layer first; the call reorders them.
        /// </summary>
        public void Play(int stateName, float nTime, int layer = 0) => animator.Play(stateName, layer, nTime);

        public float NormalizedTime(int layer = 0)
        {
            // Reads the current state's time, where the integer part counts completed loops.
            return animator.GetCurrentAnimatorStateInfo(layer).normalizedTime;
        }


        public void SetTrigger(int triggerId) => animator.SetTrigger(triggerId);

        public void OnInspectorGUI()
        {

        }
    }
}
