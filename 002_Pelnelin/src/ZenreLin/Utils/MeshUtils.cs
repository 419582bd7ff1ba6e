/*
 * Mesh helpers and a prefab renderer. CombineMeshes merges the vertices, normals, tangents, first
 * UV channel and submesh-0 triangles of several meshes into one mesh. GetPrimitiveMesh keeps a
 * static cache of Unity primitive meshes. PrefabRenderer flattens a prefab's mesh filters into
 * parallel per-submesh lists when UpdatePrefab is given a different prefab, and its draw methods
 * then place every cached entry at a given position, rotation and scale, queued for rendering,
 * drawn immediately or drawn as gizmos.
 */
using System.Collections.Generic;

using UnityEngine;

namespace ZenreLin.Utils
{
    public static class MeshUtils
    {
        /// <summary>
        /// Two passes: the first totals vertices and submesh-0 indices to size the arrays, and the
        /// second copies each part in at a running offset. Each part is expected to have normals,
        /// tangents and UVs for every vertex, since all four arrays are read at the same index.
        /// </summary>
        public static void CombineMeshes(Mesh mesh, IList<Mesh> meshes)
        {
            int vertexCount = 0;
            int indexCount = 0;
            for (int i = 0; i < meshes.Count; i++)
            {
                vertexCount += meshes[i].vertexCount;
                indexCount += meshes[i].GetIndices(0).Length;
            }

            Vector3[] allVertices = new Vector3[vertexCount];
            Vector3[] allNormals = new Vector3[vertexCount];
            Vector4[] allTangents = new Vector4[vertexCount];
            Vector2[] allUvs = new Vector2[vertexCount];
            int[] allIndices = new int[indexCount];
            int indexOffset = 0;
            int vertexOffset = 0;
            for (int j = 0; j < meshes.Count; j++)
            {
                Mesh part = meshes[j];
                Vector3[] vertices = part.vertices;
                Vector3[] normals = part.normals;
                Vector4[] tangents = part.tangents;
                Vector2[] uv = part.uv;
                for (int k = 0; k < normals.Length; k++)
                {
                    allVertices[k + vertexOffset] = vertices[k];
                    allNormals[k + vertexOffset] = normals[k];
                    allTangents[k + vertexOffset] = tangents[k];
                    allUvs[k + vertexOffset] = uv[k];
                }

                int[] indices = part.GetIndices(0);
                for (int l = 0; l < indices.Length; l++)
                {
                    // Indices are shifted by the vertices already copied: if the first part has 4
                    // vertices, index 0 of the second part becomes 4.
                    allIndices[l + indexOffset] = vertexOffset + indices[l];
                }

                vertexOffset += vertices.Length;
                indexOffset += indices.Length;
            }

            mesh.SetVertices(allVertices);
            mesh.SetNormals(allNormals);
            // Vertex colors are cleared and the indices are always treated as triangles.
            mesh.SetColors((Color[])null);
            mesh.SetTangents(allTangents);
            mesh.SetIndices(allIndices, MeshTopology.Triangles, 0);
            mesh.SetUVs(0, allUvs);
        }

        public static Mesh CombineMeshes(IList<Mesh> meshes)
        {
            // 32-bit indices, so that more than 65535 vertices can be combined.
            Mesh mesh = new Mesh { indexFormat = UnityEngine.Rendering.IndexFormat.UInt32 };
            CombineMeshes(mesh, meshes);
            return mesh;
        }

        /// <summary>
        /// The first call for a type creates a primitive, keeps its mesh and passes the object to
        /// DalDestroy; later calls return the cached mesh. Reading MeshFilter.mesh gives the filter
        /// its own mesh instance.
        /// </summary>
        public static Mesh GetPrimitiveMesh(PrimitiveType primitiveType)
        {
            Mesh result;
            if (MeshUtils.meshMap.TryGetValue(primitiveType, out result))
            {
                return result;
            }
            GameObject gameObject = GameObject.CreatePrimitive(primitiveType);
            result = gameObject.GetComponent<MeshFilter>().mesh;
            MeshUtils.meshMap[primitiveType] = result;
            gameObject.DalDestroy();
            return result;
        }

        /// <summary>
        /// Static and shared by all callers; entries are never removed.
        /// </summary>
        private static Dictionary<PrimitiveType, Mesh> meshMap = new Dictionary<PrimitiveType, Mesh>();
    }
    /// <summary>
    /// Caches one entry per submesh across four parallel lists that share the same index: mesh,
    /// local matrix, material and submesh index. UpdatePrefab has to be called before any draw
    /// method, because the lists start empty.
    /// </summary>
    public class PrefabRenderer
    {
        public void UpdatePrefab(GameObject prefab)
        {
            // Instance IDs are compared, so passing the same prefab again skips the rebuild.
            if (prefab.GetInstanceID() == prefabId)
            {
                return;
            }

            prefabId = prefab.GetInstanceID();
            this.prefab = prefab;
            UpdateCache();
        }
        public void DrawMesh(Vector3 pos, Quaternion rot, Vector3 scale, int layer = 0)
        {
            for (int i = 0; i < meshes.Count; i++)
            {
                Matrix4x4 localMatrix = matrices[i];
                Matrix4x4 placement = Matrix4x4.TRS(pos, rot, scale);
                // Each entry draws its own submesh with its material.
                Graphics.DrawMesh(meshes[i], placement * localMatrix, materials[i], layer, null, subMeshIdx[i]);
            }
        }
        public void DrawMeshNow(Vector3 pos, Quaternion rot, Vector3 scale)
        {
            for (int i = 0; i < meshes.Count; i++)
            {
                Matrix4x4 localMatrix = matrices[i];
                Matrix4x4 placement = Matrix4x4.TRS(pos, rot, scale);
                // DrawMeshNow draws with the pass set last, so SetPass has to come before each
                // draw.
                materials[i].DalSetSubPass(subMeshIdx[i]);
                materials[i].SetPass(0);
                Graphics.DrawMeshNow(meshes[i], placement * localMatrix);
            }
        }
        /// <summary>
        /// Draws like the overload above, but uses the one given material for every entry in place
        /// of the cached ones.
        /// </summary>
        public void DrawMeshNow(Vector3 pos, Quaternion rot, Vector3 scale, Material material)
        {
            for (int i = 0; i < meshes.Count; i++)
            {
                Matrix4x4 localMatrix = matrices[i];
                Matrix4x4 placement = Matrix4x4.TRS(pos, rot, scale);
                material.DalSetSubPass(subMeshIdx[i]);
                material.SetPass(0);
                Graphics.DrawMeshNow(meshes[i], placement * localMatrix);
            }
        }
        public void DrawGizmos(Vector3 pos, Quaternion rot, Vector3 scale, Color color)
        {
            for (int i = 0; i < meshes.Count; i++)
            {
                Matrix4x4 localMatrix = matrices[i];
                Matrix4x4 placement = Matrix4x4.TRS(pos, rot, scale);
                Gizmos.color = color;
                Gizmos.matrix = placement * localMatrix;
                Gizmos.DrawMesh(meshes[i]);
            }
            // Gizmos.matrix is shared state, so it is reset here to keep later gizmo calls from
            // inheriting the last entry's transform.
            Gizmos.matrix = Matrix4x4.identity;
        }
        private void UpdateCache()
        {
            meshes.Clear();
            subMeshIdx.Clear();
            materials.Clear();
            matrices.Clear();
            // Without includeInactive this finds mesh filters on the prefab root and its active
            // descendants. Each one is expected to have a mesh and a Renderer.
            MeshFilter[] meshFilters = prefab.GetComponentsInChildren<MeshFilter>();
            foreach (MeshFilter meshFilter in meshFilters)
            {
                Mesh sharedMesh = meshFilter.sharedMesh;
                // Built from the filter transform's own local position, rotation and scale.
                Matrix4x4 localMatrix = Matrix4x4.TRS(meshFilter.transform.localPosition, meshFilter.transform.localRotation, meshFilter.transform.localScale);
                Renderer renderer = meshFilter.GetComponent<Renderer>();
                for (int j = 0; j < sharedMesh.subMeshCount; j++)
                {
                    // A submesh beyond the renderer's material list falls back to sharedMaterial;
                    // with 3 submeshes and 2 materials, submesh 2 uses it.
                    Material material = (j < renderer.sharedMaterials.Length) ? renderer.sharedMaterials[j] : renderer.sharedMaterial;
                    meshes.Add(sharedMesh);
                    matrices.Add(localMatrix);
                    materials.Add(material);
                    subMeshIdx.Add(j);
                }
            }
        }
        public GameObject prefab;
        private readonly List<Mesh> meshes = new List<Mesh>();
        private readonly List<Matrix4x4> matrices = new List<Matrix4x4>();
        private readonly List<Material> materials = new List<Material>();
        private readonly List<int> subMeshIdx = new List<int>();
        private int prefabId;
    }
}
