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
    }
}
