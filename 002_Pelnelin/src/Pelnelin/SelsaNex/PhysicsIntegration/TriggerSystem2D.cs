/*
 * The 2D counterpart of TriggerSystem: it copies the colliders buffered on each TriggerMono2D into
 * one-frame entered and exit event components on the trigger's entity. The reset hooks are
 * installed in PreAwake, before any events are made. PreUpdate fills a pooled list only for a
 * non-empty buffer and then clears that buffer. A reset event component hands its list back to the
 * pool, and a reset TriggerComp2D empties its mono's buffers and drops the reference.
 */
using Pelnelin.Ecs;
using ZenreLin;
using UnityEngine;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    public class TriggerSystem2D : Pelnelin.Ecs.System
    {
        private readonly Filter<TriggerComp2D> triggers;
        private readonly Filter<TriggerEnteredEventComp2D> triggerEnteredEvents;
        private readonly Filter<TriggerExitEventComp2D> triggerExitEvents;
        private readonly ListPool<Collider2D> listPool;

        public override void PreAwake()
        {
            // This hook is static on the TriggerComp2D type. The event hooks are instance methods
            // and release into this system's listPool.
            TriggerComp2D.CustomReset = TriggerCustomReset;
            TriggerEnteredEventComp2D.CustomReset = TriggerEnteredCustomReset;
            TriggerExitEventComp2D.CustomReset = TriggerExitCustomReset;
        }

        public static void TriggerCustomReset(ref TriggerComp2D comp)
        {
            comp.triggerMono?.enteredColliders.Clear();
            comp.triggerMono?.exitedColliders.Clear();
            comp.triggerMono = null;
        }

        /// <summary>
        /// An event whose colliders list was never set has nothing to return.
        /// </summary>
        public void TriggerEnteredCustomReset(ref TriggerEnteredEventComp2D comp)
        {
            if (comp.colliders != null)
                listPool.Release(comp.colliders);
        }

        public void TriggerExitCustomReset(ref TriggerExitEventComp2D comp)
        {
            if (comp.colliders != null)
                listPool.Release(comp.colliders);
        }

        public override void PreUpdate()
        {
            triggers.ForEach(CreateTriggerEvents);
        }

        private void CreateTriggerEvents(Entity entity, ref TriggerComp2D triggerComp)
        {
            var mono = triggerComp.triggerMono;
            // Expects triggerMono to be set. If a frame has no exits, for example, only the
            // entered event is added and the exit buffer is left as it is.
            if (mono.enteredColliders.Count > 0)
            {
                ref var entered = ref entity.AddOneFrame<TriggerEnteredEventComp2D>();
                // The pooled list takes a copy, and the mono's buffer starts the next frame empty.
                entered.colliders = listPool.Get();
                entered.colliders.AddRange(mono.enteredColliders);
                mono.enteredColliders.Clear();
            }

            if (mono.exitedColliders.Count > 0)
            {
                ref var exit = ref entity.AddOneFrame<TriggerExitEventComp2D>();
                exit.colliders = listPool.Get();
                exit.colliders.AddRange(mono.exitedColliders);
                mono.exitedColliders.Clear();
            }
        }
    }
}
