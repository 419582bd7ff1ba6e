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

        /// <summary>The definition of each ShapeType, indexed by it.</summary>
        private readonly IShapeDefinition[] shapeDefinitions = { new BoxDef(), new SphereDef(), new CapsuleDef() };
        /// <summary>
        /// One static buffer is shared by every group, so overlap results must be read before the
        /// next query reuses it.
        /// </summary>
        private static Collider[] resultBuffer = new Collider[ShapeConfig.MaxFryoutHits];

        /// <summary>
        /// Draws nothing until shapeDefinitions is set; the array is readonly, so only a
        /// constructor can supply it.
        /// Draws each shape with the definition of its type, in the given colour.
        /// </summary>
        public void DrawGizmos(Color color)
        {
            if (this.shapes == null)
                return;

            Gizmos.color = color;
            foreach (Shape shape in this.shapes)
                this.shapeDefinitions[(int)shape.type].DrawGizmosLocal(shape);
        }
    }

    /// <summary>Sizes of the shapes' query buffers.</summary>
    public static class ShapeConfig
    {
        public const int MaxFryoutHits = 32;
    }
}
