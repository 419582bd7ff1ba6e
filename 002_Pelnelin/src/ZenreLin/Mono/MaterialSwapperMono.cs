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

    /// <summary>
    /// While enabled, the renderers of this object and its children show each pair's
    /// swapWithMaterial where they had its material; disabled, they show the material again.
    /// </summary>
    public class MaterialSwapperMono : MonoBehaviour
    {
        public MaterialPair[] materialPairs;

        private void OnEnable() => Swap(true);

        private void OnDisable() => Swap(false);

        private void Swap(bool toSwapped)
        {
            foreach (var renderer in GetComponentsInChildren<Renderer>(true))
            {
                var materials = renderer.sharedMaterials;
                for (var i = 0; i < materials.Length; i++)
                    foreach (var pair in materialPairs)
                        if (materials[i] == (toSwapped ? pair.material : pair.swapWithMaterial))
                        {
                            materials[i] = toSwapped ? pair.swapWithMaterial : pair.material;
                            break;
                        }
                renderer.sharedMaterials = materials;
            }
        }
    }
}
