using Pelnelin.Ecs;
using UnityEngine;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    /// <summary>
    /// Not Serializable; copies of this component all point at one TriggerMono2D.
    /// </summary>
    public struct TriggerComp2D : IComponent
    {
        /// <summary>Runs on the component when it is removed from its entity; its system sets it.</summary>
        public static RefAction<TriggerComp2D> CustomReset;
        public TriggerMono2D triggerMono;
    }
}
