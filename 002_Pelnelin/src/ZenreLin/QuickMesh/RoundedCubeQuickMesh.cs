using UnityEngine;
using System.Collections.Generic;

namespace ZenreLin.QuickMesh
{
    [RequireComponent(typeof(MeshFilter))]
    [RequireComponent(typeof(MeshRenderer))]
    public class RoundedCubeQuickMesh : MonoBehaviour
    {
        public float xSize = 1;
        public float ySize = 1;
        public float zSize = 1;

        /// <summary>
        /// Inspector slider limits roundness to 0 to 1.
        /// </summary>
        [Range(0, 1.0f)]
        public float roundness = 0.5f;

        /// <summary>
        /// Inspector slider caps extra vertices at ten.
        /// </summary>
        [Range(0, 10)]
        public int extraVrtxNumber = 0; 

        Mesh mesh;
        List<Vector3> vertices;
        List<Vector3> normals;

        private void Awake() => Build();

        /// <summary>
        /// A box of the three sizes whose edges and corners are rounded with a radius of roundness
        /// times half the smallest size; each face is a grid of 1 + extraVrtxNumber cells a side.
        /// </summary>
        public void Build()
        {
            var cells = 1 + extraVrtxNumber;
            var half = new Vector3(xSize, ySize, zSize) * 0.5f;
            var radius = roundness * Mathf.Min(half.x, half.y, half.z);
            var inner = half - Vector3.one * radius;
            vertices = new List<Vector3>();
            normals = new List<Vector3>();
            var triangles = new List<int>();
            foreach (var normal in new[] { Vector3.right, Vector3.left, Vector3.up, Vector3.down, Vector3.forward, Vector3.back })
            {
                // Two axes across the face, chosen so the triangles wind outward.
                var axisU = new Vector3(normal.y, normal.z, normal.x);
                var axisV = Vector3.Cross(normal, axisU);
                var first = vertices.Count;
                for (var j = 0; j <= cells; j++)
                    for (var i = 0; i <= cells; i++)
                    {
                        var onBox = Vector3.Scale(normal + axisU * (2f * i / cells - 1f) + axisV * (2f * j / cells - 1f), half);
                        // The point is pushed out from the inner box by the radius, which rounds
                        // the edges.
                        var core = new Vector3(Mathf.Clamp(onBox.x, -inner.x, inner.x), Mathf.Clamp(onBox.y, -inner.y, inner.y), Mathf.Clamp(onBox.z, -inner.z, inner.z));
                        var outward = radius > 0f ? (onBox - core).normalized : normal;
                        vertices.Add(core + outward * radius + (radius > 0f ? Vector3.zero : onBox - core));
                        normals.Add(outward);
                    }
                for (var j = 0; j < cells; j++)
                    for (var i = 0; i < cells; i++)
                    {
                        int a = first + j * (cells + 1) + i, b = a + cells + 1;
                        triangles.AddRange(new[] { a, b, a + 1, a + 1, b, b + 1 });
                    }
            }
            mesh = new Mesh { name = "RoundedCube" };
            mesh.SetVertices(vertices.ToArray());
            mesh.SetNormals(normals.ToArray());
            mesh.SetIndices(triangles.ToArray(), MeshTopology.Triangles, 0);
            GetComponent<MeshFilter>().sharedMesh = mesh;
        }
    }
}
