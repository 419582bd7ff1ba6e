using UnityEngine;

namespace ZenreLin.Shapes
{
    class BoxDef : IShapeDefinition
    {
        public void DrawGizmosLocal(Shape shape)
        {
            Vector3 pos  = shape.trigger.offset.ToVector3();
            Vector3 size = shape.trigger.size.ToVector3();
            // The gizmo treats offset as the minimum corner, e.g. offset 0 and size (2,2,2) draw a
            // cube centred at (1,1,1).
            pos  += size * 0.5f;
            Gizmos.matrix = shape.transform.localToWorldMatrix;
            Gizmos.DrawWireCube(pos, size);
        }

        public int Overlap(Shape shape, Collider[] results, LayerMask mask)
        {
            // Here offset is the box centre in local space, rotated with the transform.
            Vector3 pos  = shape.transform.TransformPoint(shape.trigger.offset.ToVector3());
            Vector3 size = shape.trigger.size.ToVector3();
            return Physics.OverlapBoxNonAlloc(pos, size * 0.5f, results, shape.transform.rotation, mask);
        }
    }
}
