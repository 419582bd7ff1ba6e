using Pelnelin.Ecs;
using System.Collections.Generic;
using UnityEngine;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    public struct TriggerExitEventComp2D : IComponent
    {
        /// <summary>
        /// Holds Collider2D, not Collider; the default value leaves this list null.
        /// </summary>
        public List<Collider2D> colliders;
    }
}
