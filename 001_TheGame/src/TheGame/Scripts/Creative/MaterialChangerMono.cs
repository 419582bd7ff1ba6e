using UnityEngine;

namespace TheGame.Scripts.Creative
{
    /// <summary>
    /// Marks a renderer group by groupName. Setup swaps its renderers to copies of their materials
    /// (which creative mode then colours), Revert puts the originals back.
    /// </summary>
    public class MaterialChangerMono : MonoBehaviour
    {
        public string groupName;
        public Renderer[] renderers = null;
        private Material[] originalMaterial = null;
        private bool setup = false;

        public void Setup()
        {
            if (setup)
                return;
            originalMaterial = new Material[renderers.Length];
            for (var i = 0; i < renderers.Length; i++)
            {
                originalMaterial[i] = renderers[i].sharedMaterial;
                renderers[i].sharedMaterial = new Material(originalMaterial[i]);
            }
            setup = true;
        }

        public void Revert()
        {
            if (!setup)
                return;
            for (var i = 0; i < renderers.Length; i++)
                renderers[i].sharedMaterial = originalMaterial[i];
            setup = false;
        }
    }
}
