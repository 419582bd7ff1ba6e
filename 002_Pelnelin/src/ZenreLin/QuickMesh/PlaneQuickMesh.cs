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
        /// <summary>
        /// Min(1) keeps at least one grid cell along X in the inspector.
        /// </summary>
        [Min(1)]
        public int gridNumberX = 1;
        /// <summary>
        /// Min(1) keeps at least one grid cell along Z.
        /// </summary>
        [Min(1)]
        public int gridNumberZ = 1;

        Mesh mesh;
        List<Vector3> vertices;
        List<Vector3> normals;
        List<Vector2> uv;
    }
}
