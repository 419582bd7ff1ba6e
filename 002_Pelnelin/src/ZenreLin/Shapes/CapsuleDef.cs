/*
 * Draws a wire gizmo of two spheres joined by two lines in the parent's local space, and for
 * overlap finds colliders in a box at the shape's position, turned by the parent's rotation.
 */
using UnityEngine;

namespace ZenreLin.Shapes
{
    class CapsuleDef : IShapeDefinition
    {
        public void DrawGizmosLocal(Shape shape)
        {
            void DrawCapsuleGizmoLocal(Vector3 start, Vector3 end, Matrix4x4 matrix)
            {
                // Midpoint of start and end: start (0,0,0) and end (2,4,0) give (1,2,0).
                Vector3 CalcCenter(Vector3 start, Vector3 end) { return (end - start) * 0.5f + start; }

                Vector3 n = Vector3.up;
                Vector3 p = Vector3.right;
                Vector3 s = CalcCenter(start, end);
                // The radius is fixed at 0.5, and p0 and p1 sit one radius above and below the
                // center.
                float   r = 0.5f;

                Vector3 p0 = s + n * r;
                Vector3 p1 = s - n * r;
                Vector3 p4 = s - p * r - n * r;
                Vector3 p5 = s + p * r + n * r;

                Gizmos.matrix = matrix;
                Gizmos.DrawLine(p4, p0);
                Gizmos.DrawLine(p5, p1);

                Gizmos.DrawWireSphere(p0, r);
                Gizmos.DrawWireSphere(p1, r);
            }

            Vector3 start = shape.localPos;
            // size (1,2,1) with localPos zero gives end (1.5,2.5,1.5) and a center of
            // (0.75,1.25,0.75).
            Vector3 end   = shape.size + Vector3.one * 0.5f;
            DrawCapsuleGizmoLocal(start, end, shape.parent.localToWorldMatrix);
        }

        public int Overlap(Shape shape, Collider[] results, LayerMask mask)
        {
            Vector3 pos  = shape.parent.TransformPoint(shape.localPos);
            Vector3 size = shape.size;
            return Physics.OverlapBoxNonAlloc(pos, size * 0.5f, results, shape.parent.rotation, mask);
        }
    }
}
