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
        /// <summary>Runs on the component when it is removed from its entity; its system sets it.</summary>
        public static RefAction<RigidbodyComp> CustomReset;
        public Rigidbody rbody;
        /// <summary>The body's state when the component was last reset.</summary>
        public RigidbodyResetState resetState;
    }

    /// <summary>A rigidbody's pose and motion, kept to put an entity's body back as it was.</summary>
    public class RigidbodyResetState
    {
        public Vector3 position, velocity, angularVelocity;
        public Quaternion rotation;
    }

    public static class RigidbodyResetStateExtensions
    {
        /// <summary>Writes the body's present pose and motion into state.</summary>
        public static void GetResetEntityState(this Rigidbody rigidbody, RigidbodyResetState state)
        {
            if (rigidbody == null || state == null) return;
            state.position = rigidbody.position;
            state.rotation = rigidbody.rotation;
            state.velocity = rigidbody.velocity;
            state.angularVelocity = rigidbody.angularVelocity;
        }
    }
}
