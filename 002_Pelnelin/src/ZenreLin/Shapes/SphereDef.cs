/*
 * Takes size.x / 16 as a sphere's radius, draws that sphere as a wire gizmo in the parent's space
 * and finds colliders inside it.
 */
using UnityEngine;

namespace ZenreLin.Shapes
{
    class SphereDef : IShapeDefinition
    {
        public void DrawGizmosLocal(Shape shape)
        {
            Vector3 pos      = shape.localPos;
            // size.x 8 gives radius 0.5 and diameter 1, and the center then moves by
            // (0.5,0.5,0.5).
            float   radius   = ((shape.size.x * 1f) / 16);
            float   diameter = radius * 2;
            pos += Vector3.one * radius;
            Gizmos.matrix = shape.parent.localToWorldMatrix;
            Gizmos.DrawWireSphere(pos, diameter * 0.5f);
        }

        public int Overlap(Shape shape, Collider[] results, LayerMask mask)
        {
            Vector3 pos      = shape.parent.TransformPoint(shape.localPos);
            float   radius   = ((shape.size.x * 1f) / 16);
            float   diameter = radius * 2;
            pos += Vector3.one * radius;
            // Returns how many colliders were written into results.
            return Physics.OverlapSphereNonAlloc(pos, diameter * 0.5f, results, mask);
        }
    }
}
