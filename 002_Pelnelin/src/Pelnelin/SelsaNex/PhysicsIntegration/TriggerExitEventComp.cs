using Pelnelin.Ecs;
using System.Collections.Generic;
using UnityEngine;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    public struct TriggerExitEventComp : IComponent
    {
        /// <summary>
        /// Null until assigned, and copies of this struct share one list.
        /// </summary>
        public List<Collider> colliders;
    }
}
