/*
 * An ECS component that only carries a reference to a Rigidbody2D.
 */
using Pelnelin.Ecs;
using UnityEngine;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    [System.Serializable]
    public struct Rigidbody2DComp : IComponent
    {
        public Rigidbody2D unityRigidbody;
    }
}
