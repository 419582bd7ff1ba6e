/*
 * Builds a curved strip mesh when the component wakes and assigns it to the sibling MeshFilter.
 * Build lays out columns of two vertices each, one on the bottom edge and one on the top edge. It
 * sinks each column toward -Z along a parabola, then joins each pair of neighbouring columns into
 * two triangles.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZenreLin.QuickMesh
{
    [RequireComponent(typeof(MeshFilter))]
    [RequireComponent(typeof(MeshRenderer))]
    public class CurvedPlaneQuickMesh : MonoBehaviour
    {
        public float xSize = 1;
        public float ySize = 1;
        public float zSize = 0.5f;
        [Range(0, 1.0f)]
        public float roundness = 1.0f;

        [Range(0, 10)]
        public int extraVrtxNumber = 0;

        Mesh mesh;
        List<Vector3> vertices;
        List<Vector3> normals;
        List<Vector2> uv;

        private void Awake() => Build();

        /// <summary>
        /// An xSize by ySize plane on the XY plane whose middle bulges toward -Z by zSize times
        /// roundness (a parabola across X), in 1 + extraVrtxNumber strips.
        /// </summary>
        public void Build()
        {
            // Columns include both edges, so extraVrtxNumber 0 gives two columns whose ends both
            // sit at z 0, and the strip stays flat; 1 gives u 0, 0.5, 1, across -1, 0, 1 and z 0,
            // -depth, 0.
            var columns = 2 + extraVrtxNumber;
            var depth = zSize * roundness;
            vertices = new List<Vector3>();
            normals = new List<Vector3>();
            uv = new List<Vector2>();
            var triangles = new List<int>();
            for (var i = 0; i < columns; i++)
            {
                var u = i / (float)(columns - 1);
                var across = 2f * u - 1f;
                var z = -depth * (1f - across * across);
                // The slope of the bulge across X tilts the normal away from -Z.
                var normal = new Vector3(-2f * depth * across * 2f / xSize, 0f, -1f).normalized;
                for (var row = 0; row < 2; row++)
                {
                    vertices.Add(new Vector3((u - 0.5f) * xSize, (row - 0.5f) * ySize, z));
                    normals.Add(normal);
                    uv.Add(new Vector2(u, row));
                }
            }
            for (var i = 0; i < columns - 1; i++)
            {
                // Column i owns vertices 2i (bottom) and 2i+1 (top), so i 0 yields triangles 0,1,2
                // and 2,1,3.
                int bottom = i * 2, top = bottom + 1;
                triangles.AddRange(new[] { bottom, top, bottom + 2, bottom + 2, top, top + 2 });
            }
            mesh = new Mesh { name = "CurvedPlane" };
            mesh.SetVertices(vertices.ToArray());
            mesh.SetNormals(normals.ToArray());
            mesh.SetUVs(0, uv.ToArray());
            mesh.SetIndices(triangles.ToArray(), MeshTopology.Triangles, 0);
            // Each call creates a new Mesh and replaces the filter's shared mesh, while the fields
            // keep the lists from the last build.
            GetComponent<MeshFilter>().sharedMesh = mesh;
        }
    }
}
