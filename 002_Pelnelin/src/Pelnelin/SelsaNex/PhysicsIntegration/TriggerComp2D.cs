using Pelnelin.Ecs;
using UnityEngine;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    /// <summary>
    /// Not Serializable; copies of this component all point at one TriggerMono2D.
    /// </summary>
    public struct TriggerComp2D : IComponent
    {
        public TriggerMono2D triggerMono;
    }
}
