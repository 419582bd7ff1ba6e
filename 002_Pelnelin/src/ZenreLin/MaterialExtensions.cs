using UnityEngine;

namespace ZenreLin
{
    public static class MaterialExtensions
    {
        private static readonly int SubPass = Shader.PropertyToID("_SubPass");

        /// <summary>Tells the material's shader which submesh the next pass draws.</summary>
        public static void DalSetSubPass(this Material material, int subMeshIdx)
        {
            material.SetFloat(SubPass, subMeshIdx);
        }
    }
}
