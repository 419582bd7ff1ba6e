using Pelnelin.Ecs;
using UnityEngine;

namespace Pelnelin.SelsaNex.PhysicsIntegration {
    /// <summary>
    /// Not Serializable, unlike the rigidbody components; copies share one TriggerMono reference.
    /// </summary>
    public struct TriggerComp: IComponent {
        public TriggerMono triggerMono;
    }
}
