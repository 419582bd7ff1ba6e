using Pelnelin.Ecs;
using UnityEngine;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    /// <summary>
    /// Serializable so Unity can save this struct when it is a serialized field.
    /// </summary>
    [System.Serializable]
    public struct RigidbodyComp : IComponent
    {
        public Rigidbody unityRigidbody;
    }
}
