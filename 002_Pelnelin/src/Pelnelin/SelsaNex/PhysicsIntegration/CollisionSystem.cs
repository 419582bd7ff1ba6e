/*
 * Turns the collisions buffered on each CollisionListenerMono into one-frame enter and exit event
 * components on the listener's entity. PreAwake installs reset hooks on the three component types,
 * and PreUpdate then drains each listener's buffers into lists taken from a shared pool. When an
 * event component is reset, its list goes back to the pool. When a listener component is reset,
 * its mono's buffers are cleared and the reference is dropped, so stale collisions don't carry
 * over to a reused component.
 */
using Pelnelin.Ecs;
using ZenreLin;
using UnityEngine;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    public class CollisionSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<CollisionListenerComp> listeners;
        private readonly Filter<OnCollisionEnterEventComp> enterEvents;
        private readonly Filter<OnCollisionExitEventComp> exitEvents;
        private readonly ListPool<UnityEngine.Collision> listPool;

        public override void PreAwake()
        {
            // The hooks are set on the component types and not on instances, so they have to be in
            // place before any of these components is reset, or pooled lists would not be
            // returned.
            CollisionListenerComp.CustomReset = CollisionListenerCustomReset;
            OnCollisionEnterEventComp.CustomReset = OnCollisionEnterEventCustomReset;
            OnCollisionExitEventComp.CustomReset = OnCollisionExitCustomReset;
        }

        private static void CollisionListenerCustomReset(ref CollisionListenerComp comp)
        {
            comp.listenerMono?.onCollisionEnter.Clear();
            comp.listenerMono?.onCollisionExit.Clear();
            comp.listenerMono = null;
        }

        /// <summary>
        /// Like the listener reset, an event component whose collisions list was never set has
        /// nothing to return.
        /// </summary>
        private void OnCollisionEnterEventCustomReset(ref OnCollisionEnterEventComp comp)
        {
            if (comp.collisions != null)
                listPool.Release(comp.collisions);
        }

        private void OnCollisionExitCustomReset(ref OnCollisionExitEventComp comp)
        {
            if (comp.collisions != null)
                listPool.Release(comp.collisions);
        }

        public override void PreUpdate()
        {
            listeners.ForEach(CreateEvents);
        }

        void CreateEvents(Entity entity, ref CollisionListenerComp listenerComp)
        {
            var mono = listenerComp.listenerMono;
            // Expects listenerMono to be set. Two buffered enters, for example, give one
            // OnCollisionEnterEventComp holding both, and no event is added for an empty buffer.
            if (mono.onCollisionEnter.Count > 0)
            {
                ref var onEnter = ref entity.AddOneFrame<OnCollisionEnterEventComp>();
                // The pooled list takes a copy, and the mono's buffer starts the next frame empty.
                onEnter.collisions = listPool.Get();
                onEnter.collisions.AddRange(mono.onCollisionEnter);
                mono.onCollisionEnter.Clear();
            }

            if (mono.onCollisionExit.Count > 0)
            {
                ref var onExit = ref entity.AddOneFrame<OnCollisionExitEventComp>();
                onExit.collisions = listPool.Get();
                onExit.collisions.AddRange(mono.onCollisionExit);
                mono.onCollisionExit.Clear();
            }
        }
    }
}
