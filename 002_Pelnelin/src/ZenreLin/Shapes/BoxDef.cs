/*
 * Draws a shape's box as a wire gizmo in its parent's space and finds colliders in a box at the
 * shape's position, turned by the parent's rotation.
 */
using UnityEngine;

namespace ZenreLin.Shapes
{
    class BoxDef : IShapeDefinition
    {
        public void DrawGizmosLocal(Shape shape)
        {
            Vector3 pos  = shape.localPos;
            Vector3 size = shape.size;
            pos  += size * 0.5f;
            Gizmos.matrix = shape.parent.localToWorldMatrix;
            Gizmos.DrawWireCube(pos, size);
        }

        public int Overlap(Shape shape, Collider[] results, LayerMask mask)
        {
            Vector3 pos  = shape.parent.TransformPoint(shape.localPos);
            Vector3 size = shape.size;
            // OverlapBoxNonAlloc takes half extents, hence size * 0.5.
            return Physics.OverlapBoxNonAlloc(pos, size * 0.5f, results, shape.parent.rotation, mask);
        }
    }
}
