/*
 * Per-type shape behaviour: drawing gizmos for a Shape and filling a collider buffer with
 * overlaps.
 */
using UnityEngine;

namespace ZenreLin.Shapes
{
    interface IShapeDefinition
    {
        void DrawGizmosLocal(Shape shape);
        int Overlap(Shape shape, Collider[] results, LayerMask mask);
    }
}
