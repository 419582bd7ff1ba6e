using System;
using UnityEngine;

namespace ZenreLin.Shapes
{
    [Serializable]
    public class ShapeGroup
    {
        public enum ShapeType
        {
            Box,
            Sphere,
            Capsule
        }

        public Shape[] shapes;

        private readonly IShapeDefinition[] shapeDefinitions;
        /// <summary>
        /// One static buffer is shared by every group, so overlap results must be read before the
        /// next query reuses it.
        /// </summary>
        private static Collider[] resultBuffer = new Collider[ShapeConfig.MaxFryoutHits];

        /// <summary>
        /// Draws nothing until shapeDefinitions is set; the array is readonly, so only a
        /// constructor can supply it.
        /// </summary>
        public void DrawGizmos(Color color)
        {
            if (this.shapeDefinitions == null)
                return;

            for (int definitionIndex = 0; definitionIndex < this.shapeDefinitions.Length; ++definitionIndex)
            {
                IShapeDefinition shapeDefinition = this.shapeDefinitions[definitionIndex];
                // Shapes pair with definitions by index, and a definition with no matching shape
                // still draws itself.
                if (this.shapes != null && definitionIndex < this.shapes.Length)
                {
                    Shape shape = this.shapes[definitionIndex];
                    for (int segmentIndex = 0; segmentIndex < shape.GetSegmentCount(); ++segmentIndex)
                    {
                        Vector2 segment = shape.GetSegment(segmentIndex);
                        // Segments are 2D points on the XZ plane, drawn at height zero as small
                        // spheres.
                        Dal.Draw.WireSphere(new Vector3(segment.x, 0.0f, segment.y), 0.02f, color);
                    }
                    foreach (IShapeDefinition constraint in shape.GetConstraints())
                        constraint.DrawGizmos(color);
                }
                shapeDefinition.DrawGizmos(color);
            }
        }
    }
}
