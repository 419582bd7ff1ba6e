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
        public CollisionListenerMono listenerMono;
    }

    public struct OnCollisionEnterEventComp : IComponent
    {
        // holds list of collisions for this frame
        public List<Collision> collisions;
    }

    public struct OnCollisionExitEventComp : IComponent
    {
        // holds list of exit collisions of this frame
        public List<Collision> collisions;
    }
}
