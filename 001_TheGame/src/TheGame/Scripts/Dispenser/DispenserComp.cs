using Pelnelin.Ecs;
using UnityEngine;

namespace TheGame.Scripts.Dispenser
{
    [System.Serializable]
    public struct DispenserComp : IComponent
    {
        /// <summary>
        /// Prefab instantiated for each spawn position.
        /// </summary>
        public GameObject entityPrefab;

        /// <summary>
        /// Length of this array sets how many items the dispenser can hold at once.
        /// </summary>
        public Transform[] spawnPositions;

        /// <summary>
        /// To differentiate between give assigned positions or spawn.
        /// </summary>
        public Entity[] spawnedEntities;

        /// <summary>
        /// Cycles between 0 and spawn positions length. Next give position is determined by giveIdx
        /// </summary>
        [System.NonSerialized]
        public int giveIdx;

        /// <summary>Seconds between two items handed to a character.</summary>
        public float spawnDelay;

        [System.NonSerialized]
        public float giveTimer;
    }
}
