/*
 * Turns the colliders buffered on each TriggerMono into one-frame entered and exit event
 * components on the trigger's entity. PreAwake installs reset hooks on the three component types,
 * and PreUpdate copies each non-empty buffer into a list from a shared pool and then empties the
 * buffer. Resetting an event component returns its list to the pool. Resetting a TriggerComp
 * clears its mono's buffers and drops the reference.
 */
using Pelnelin.Ecs;
using ZenreLin;
using UnityEngine;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    public class TriggerSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<TriggerComp> triggers;
        private readonly Filter<TriggerEnteredEventComp> triggerEnteredEvents;
        private readonly Filter<TriggerExitEventComp> triggerExitEvents;
        private readonly ListPool<Collider> listPool;

        public override void PreAwake()
        {
            // This static hook is set on the TriggerComp type. The two event hooks below are
            // instance methods, so they release into this system's own pool.
            TriggerComp.CustomReset = TriggerCustomReset;
            TriggerEnteredEventComp.CustomReset = TriggerEnteredCustomReset;
            TriggerExitEventComp.CustomReset = TriggerExitCustomReset;
        }

        public static void TriggerCustomReset(ref TriggerComp comp)
        {
            comp.triggerMono?.enteredColliders.Clear();
            comp.triggerMono?.exitedColliders.Clear();
            comp.triggerMono = null;
        }

        /// <summary>
        /// An event whose colliders list was never set has nothing to return.
        /// </summary>
        public void TriggerEnteredCustomReset(ref TriggerEnteredEventComp comp)
        {
            if (comp.colliders != null)
                listPool.Release(comp.colliders);
        }

        public void TriggerExitCustomReset(ref TriggerExitEventComp comp)
        {
            if (comp.colliders != null)
                listPool.Release(comp.colliders);
        }

        public override void PreUpdate()
        {
            triggers.ForEach(CreateTriggerEvents);
        }

        private void CreateTriggerEvents(Entity entity, ref TriggerComp triggerComp)
        {
            var mono = triggerComp.triggerMono;
            // Expects triggerMono to be set. Three buffered entries, say, give one
            // TriggerEnteredEventComp listing all three in arrival order.
            if (mono.enteredColliders.Count > 0)
            {
                ref var entered = ref entity.AddOneFrame<TriggerEnteredEventComp>();
                // The pooled list takes a copy, and the mono's buffer starts the next frame empty.
                entered.colliders = listPool.Get();
                entered.colliders.AddRange(mono.enteredColliders);
                mono.enteredColliders.Clear();
            }

            if (mono.exitedColliders.Count > 0)
            {
                ref var exit = ref entity.AddOneFrame<TriggerExitEventComp>();
                exit.colliders = listPool.Get();
                exit.colliders.AddRange(mono.exitedColliders);
                mono.exitedColliders.Clear();
            }
        }
    }
}
