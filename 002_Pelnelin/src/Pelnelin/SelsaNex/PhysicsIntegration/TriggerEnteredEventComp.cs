using Pelnelin.Ecs;
using System.Collections.Generic;
using UnityEngine;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    public struct TriggerEnteredEventComp : IComponent
    {
        /// <summary>Runs on the component when it is removed from its entity; its system sets it.</summary>
        public static RefAction<TriggerEnteredEventComp> CustomReset;
        /// <summary>
        /// Null until assigned, and copies of this struct share one list.
        /// </summary>
        public List<Collider> colliders;
    }
}
