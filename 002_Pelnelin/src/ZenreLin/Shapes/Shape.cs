/*
 * A serializable shape set under a parent Transform by local position and rotation, with a size
 * and type.
 */
using UnityEngine;

namespace ZenreLin.Shapes
{
    [System.Serializable]
    public class Shape
    {
        public Vector3 localPos;
        public Vector3 size;
        public Quaternion localRotation;
        public Transform parent;

        public ShapeGroup.ShapeType type;
    }
}
