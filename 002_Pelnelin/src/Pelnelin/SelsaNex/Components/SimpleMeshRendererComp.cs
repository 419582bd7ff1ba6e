/*
 * Data to draw one mesh with one material: position, scale, rotation, layer, a matrix and a
 * changed flag.
 */
using UnityEngine;
namespace Pelnelin.SelsaNex.Components
{
    public struct SimpleMeshRendererComp : Pelnelin.Ecs.IComponent
    {
        public Vector3 pos;
        public Vector3 scale;
        public Quaternion rot;
        public bool changed;
        public int layer;
        public Mesh mesh;
        public Material material;
        public Matrix4x4 matrix4X4;
    }
}
