/*
 * Builds a flat grid mesh when the component wakes and assigns it to the sibling MeshFilter. Build
 * first lays out every grid corner, row by row along X. It then walks each cell and splits it into
 * two triangles that index those corners.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZenreLin.QuickMesh
{
    [RequireComponent(typeof(MeshFilter))]
    [RequireComponent(typeof(MeshRenderer))]
    public class PlaneQuickMesh : MonoBehaviour
    {
        public float xSize = 1;
        public float zSize = 1;
        [Min(1)]
        public int gridNumberX = 1;
        [Min(1)]
        public int gridNumberZ = 1;

        Mesh mesh;
        List<Vector3> vertices;
        List<Vector3> normals;
        List<Vector2> uv;

        private void Awake() => Build();

        /// <summary>
        /// A flat grid of gridNumberX by gridNumberZ cells on the XZ plane, centred on the object,
        /// facing up.
        /// </summary>
        public void Build()
        {
            vertices = new List<Vector3>();
            normals = new List<Vector3>();
            uv = new List<Vector2>();
            var triangles = new List<int>();
            for (var z = 0; z <= gridNumberZ; z++)
                for (var x = 0; x <= gridNumberX; x++)
                {
                    // u is the corner's fraction of the grid and serves as its UV; shifted by 0.5,
                    // it also gives the centred position, so with xSize 1 and gridNumberX 2, x 0,
                    // 1, 2 land at -0.5, 0, 0.5.
                    var u = new Vector2(x / (float)gridNumberX, z / (float)gridNumberZ);
                    vertices.Add(new Vector3((u.x - 0.5f) * xSize, 0f, (u.y - 0.5f) * zSize));
                    normals.Add(Vector3.up);
                    uv.Add(u);
                }
            for (var z = 0; z < gridNumberZ; z++)
                for (var x = 0; x < gridNumberX; x++)
                {
                    // Each row holds gridNumberX + 1 corners, so above is the same corner one row
                    // further along Z; with gridNumberX 2, cell 0 gives triangles 0,3,1 and 1,3,4.
                    int i = z * (gridNumberX + 1) + x, above = i + gridNumberX + 1;
                    triangles.AddRange(new[] { i, above, i + 1, i + 1, above, above + 1 });
                }
            mesh = new Mesh { name = "Plane" };
            mesh.SetVertices(vertices.ToArray());
            mesh.SetNormals(normals.ToArray());
            mesh.SetUVs(0, uv.ToArray());
            mesh.SetIndices(triangles.ToArray(), MeshTopology.Triangles, 0);
            GetComponent<MeshFilter>().sharedMesh = mesh;
        }
    }
}
