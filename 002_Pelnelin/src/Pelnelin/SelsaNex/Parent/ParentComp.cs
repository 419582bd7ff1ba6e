using UnityEngine;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;

namespace Pelnelin.SelsaNex.Parent
{
    /// <summary>
    /// Pose relative to another entity. ParentTransformComp instead points at a Unity Transform.
    /// </summary>
    public struct ParentComp : IComponent
    {
        public Entity parentEntity;
        /// <summary>
        /// localposition relative of parent entity
        /// </summary>
        public Vector3 localPosition;
        /// <summary>
        /// localrotation relative of parent entity
        /// </summary>
        public Quaternion localRotation;
    }
}
