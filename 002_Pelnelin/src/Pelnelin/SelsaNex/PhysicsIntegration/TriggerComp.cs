using Pelnelin.Ecs;
using UnityEngine;

namespace Pelnelin.SelsaNex.PhysicsIntegration {
    /// <summary>
    /// Not Serializable, unlike the rigidbody components; copies share one TriggerMono reference.
    /// </summary>
    public struct TriggerComp: IComponent {
        /// <summary>Runs on the component when it is removed from its entity; its system sets it.</summary>
        public static RefAction<TriggerComp> CustomReset;
        public TriggerMono triggerMono;
    }
}
