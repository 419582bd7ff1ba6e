using System.Collections.Generic;
using UnityEngine;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex.PhysicsIntegration;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    /// <summary>
    /// Holds the CollisionListenerMono for this entity.
    /// </summary>
    public struct CollisionListenerComp : IComponent
    {
        /// <summary>Runs on the component when it is removed from its entity; its system sets it.</summary>
        public static RefAction<CollisionListenerComp> CustomReset;
        public CollisionListenerMono listenerMono;
    }

    public struct OnCollisionEnterEventComp : IComponent
    {
        /// <summary>Runs on the component when it is removed from its entity; its system sets it.</summary>
        public static RefAction<OnCollisionEnterEventComp> CustomReset;
        // holds list of collisions for this frame
        public List<Collision> collisions;
    }

    public struct OnCollisionExitEventComp : IComponent
    {
        /// <summary>Runs on the component when it is removed from its entity; its system sets it.</summary>
        public static RefAction<OnCollisionExitEventComp> CustomReset;
        // holds list of exit collisions of this frame
        public List<Collision> collisions;
    }
}
