using UnityEngine;

namespace TheGame.Scripts.Creative
{
    /// <summary>
    /// Marks a renderer group by groupName. Setup and Revert are empty, so materials are never
    /// swapped or restored.
    /// </summary>
    public class MaterialChangerMono : MonoBehaviour
    {
        public string groupName;
        public Renderer[] renderers = null;
        private Material[] originalMaterial = null;
        private bool setup = false;

        public void Setup()
        {
        }

        public void Revert()
        {
        }
    }
}
