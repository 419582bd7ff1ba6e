using Pelnelin.Ecs;
using ZenreLin;
using UnityEngine;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    /// <summary>
    /// The 2D version of TriggerSystem. It makes entered and exit events from TriggerMono2D.
    /// </summary>
    public class TriggerSystem2D : Pelnelin.Ecs.System
    {
        private readonly Filter<TriggerComp2D> triggers;
        private readonly Filter<TriggerEnteredEventComp2D> triggerEnteredEvents;
        private readonly Filter<TriggerExitEventComp2D> triggerExitEvents;
        private readonly ListPool<Collider2D> listPool;

        /// <summary>
        /// The reset hooks are set before Awake, the same as in the 3D trigger system.
        /// </summary>
        public override void PreAwake()
        {
            TriggerComp2D.CustomReset = TriggerCustomReset;
            TriggerEnteredEventComp2D.CustomReset = TriggerEnteredCustomReset;
            TriggerExitEventComp2D.CustomReset = TriggerExitCustomReset;
        }

        /// <summary>
        /// Returns both lists to their pool and clears them, so reused components hold no stale
        /// colliders.
        /// </summary>
        public static void TriggerCustomReset(ref TriggerComp2D comp)
        {
            comp.onTriggerEnter?.Reset();
            comp.onTriggerEnter = null;

            comp.onTriggerExit?.Reset();
            comp.onTriggerExit = null;
        }

        /// <summary>
        /// No null check here, so colliders must be set whenever the component is reset.
        /// </summary>
        public void TriggerEnteredCustomReset(ref TriggerEnteredEventComp2D comp)
        {
            comp.colliders.Reset();
        }

        public void TriggerExitCustomReset(ref TriggerExitEventComp2D comp)
        {
            comp.colliders.Reset();
        }

        public override void PreUpdate()
        {
            triggers.ForEach(CreateTriggerEvents);
        }

        /// <summary>
        /// An event is made only when its list holds at least one collider.
        /// </summary>
        private void CreateTriggerEvents(Entity entity, ref TriggerComp2D triggerComp)
        {
            var mono = triggerComp.triggerMono;
            if (mono.enteredColliders.Count > 0)
            {
                var entered = entity.New<TriggerEnteredEventComp2D>();
                // This goes through Collision2D, not Collision, because the items are Collider2D.
                entered.colliders = PhysicsIntegration.Collision2D.Get(listPool, mono.enteredColliders.ToArray());
            }

            if (mono.exitedColliders.Count > 0)
            {
                var exit = entity.New<TriggerExitEventComp2D>();
                exit.colliders = PhysicsIntegration.Collision2D.Get(listPool, mono.exitedColliders.ToArray());
            }
        }
    }
}
