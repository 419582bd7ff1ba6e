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
        /// <summary>
        /// Roundness is limited to 0 to 1 in the inspector.
        /// </summary>
        [Range(0, 1.0f)]
        public float roundness = 1.0f;

        /// <summary>
        /// The inspector allows up to ten extra vertices.
        /// </summary>
        [Range(0, 10)]
        public int extraVrtxNumber = 0;

        Mesh mesh;
        List<Vector3> vertices;
        List<Vector3> normals;
        List<Vector2> uv;
    }
}
