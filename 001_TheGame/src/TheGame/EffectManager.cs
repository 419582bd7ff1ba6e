using BelmeLia;
using UnityEngine;

namespace TheGame
{
    /// <summary>Plays the level's one-shot effect (PrefabReferences.effect) at a place; it goes after its lifetime.</summary>
    public static class EffectManager
    {
        private const float Lifetime = 2f;

        public static void Play(Vector3 position)
        {
            var prefabReferences = Object.FindObjectOfType<PrefabReferences>();
            if (prefabReferences == null || prefabReferences.effect == null)
                return;
            var effect = Object.Instantiate(prefabReferences.effect, position, Quaternion.identity);
            Object.Destroy(effect, Lifetime);
        }
    }
}
