/*
 * Serializable hire-center component holding a helper prefab and entity, spawn and activation
 * points, the hired helpers, upgrades keyed by type, and a price array.
 */
using System;
using System.Collections.Generic;
using Pelnelin;
using Pelnelin.Ecs;
using TheGame.Scripts.Upgrade;
using UnityEngine;

namespace TheGame.Scripts.AI
{
    [Serializable]
    public struct HireCenterComp : IComponent
    {
        public GameObject helperEntityPrefab;
        public Entity helperEntity;
        public Transform spawnPos;
        public Transform activatePos;
        public List<Entity> hiredHelpers;
        /// <summary>
        /// NonSerialized, so tableId is not taken from the stored component data.
        /// </summary>
        [NonSerialized] public int tableId;
        public Dictionary<Type, Upgrade.Upgrade> upgrades;
        public int[] prices;
    }
}
