/*
 * Serializable component for one named helper upgrade, with its level label, target entity and
 * price setup.
 */
using System;
using Pelnelin;
using Pelnelin.Ecs;
using DefaultNamespace;
using UnityEngine;

namespace TheGame.Scripts.AI
{
    [Serializable]
    public struct HelperUpgradeComp : IComponent
    {
        public string upgradeName;
        public TMPro.TextMeshPro upgradeLevelText;
        public Entity upgradeTargetEntity;
        /// <summary>
        /// NonSerialized, so the level is not stored with the component data and starts at zero.
        /// </summary>
        [NonSerialized] public int level;
        public UpgradePriceSetup upgradeSetup;
    }
}
