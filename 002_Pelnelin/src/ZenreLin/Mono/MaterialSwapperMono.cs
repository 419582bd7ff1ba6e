using ZenreLin.Collections;
using ZenreLin.Coroutines;
using ZenreLin.Debug;
using ZenreLin.Shapes;
using UnityEngine;

namespace ZenreLin.Mono
{
    /// <summary>
    /// Serializable so Unity can show and save the pairs in materialPairs.
    /// </summary>
    [System.Serializable]
    public struct MaterialPair
    {
        public Material material;
        public Material swapWithMaterial;
    }

    public class MaterialSwapperMono : MonoBehaviour
    {
        public MaterialPair[] materialPairs;
    }
}
