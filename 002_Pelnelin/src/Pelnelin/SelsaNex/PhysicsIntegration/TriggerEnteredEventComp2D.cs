using Pelnelin.Ecs;
using System.Collections.Generic;
using UnityEngine;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    public struct TriggerEnteredEventComp2D : IComponent
    {
        /// <summary>Runs on the component when it is removed from its entity; its system sets it.</summary>
        public static RefAction<TriggerEnteredEventComp2D> CustomReset;
        /// <summary>
        /// Holds Collider2D, not Collider; the default value leaves this list null.
        /// </summary>
        public List<Collider2D> colliders;
    }
}
