/*
 * Authoring component that builds an AnimatorComp from its inspector fields when converted for a
 * World.
 */
using Pelnelin.Ecs;
using ZenreLin;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex.Systems;
using UnityEngine;

namespace Pelnelin.SelsaNex.SerializedComponents
{
    public class AnimatorSerialized : SerializedComponent<AnimatorComp>
    {
        public Animator animator;
        public bool listenIk;

        public override object GetComponentData(World world) => new AnimatorComp
        {
            animator = animator,
            ikListener = listenIk ? gameObject.DalAddComponentOnce<IKListenerMono>() : null
        };

        /// <summary>
        /// In the editor, fills an empty animator field with an Animator on the same GameObject and
        /// leaves it null when none exists.
        /// </summary>
        private void OnValidate()
        {
            if (animator == null)
            {
                if (TryGetComponent(out Animator anim))
                {
                    animator = anim;
                }
            }
        }
    }
}
