/*
 * Serializable cutting setup: the piece entities, a particle prefab, a piece height, a cart
 * object, and whether a single cut animation is used.
 */
using Pelnelin.Ecs;
using UnityEngine;

namespace TheGame.Scripts.Cut
{
    [System.Serializable]
    public struct HowToCutComp : IComponent
    {
        public Entity[] pieces;

        public GameObject particleEntityPrefab;

        public float pieceHeight;

        public GameObject cartEntity;

        public bool singleCutAnimation;
    }
}
