/*
 * Gives the child's world position and rotation expressed relative to the parent's transform,
 * without reparenting either.
 */
using UnityEngine;

namespace Pelnelin.ZenreLin.Math;

public static class TransformMath
{
    public static void CalculateLocal(Transform parent, Transform child, out Vector3 localPos, out Quaternion localRotation)
    {
        localPos = parent.InverseTransformPoint(child.position);
        localRotation = Quaternion.Inverse(parent.rotation) * child.rotation;
    }
}
