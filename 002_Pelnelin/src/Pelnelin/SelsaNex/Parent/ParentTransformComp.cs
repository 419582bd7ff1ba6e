/*
 * Links an entity to a Unity parent Transform, with a stored local position and local rotation.
 */
using UnityEngine;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;

namespace Pelnelin.SelsaNex.Parent
{
    public struct ParentTransformComp : IComponent
    {
        public Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation;
    }
}
