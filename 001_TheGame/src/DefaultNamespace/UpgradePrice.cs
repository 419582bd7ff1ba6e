/*
 * Pairs an upgrade with its price in serialized data.
 */
using System;
using TheGame.Scripts.Upgrade;
using UnityEngine;

namespace DefaultNamespace
{
    [System.Serializable]
    public class UpgradePrice
    {
        /// <summary>
        /// SerializeReference keeps the concrete subclass and its fields.
        /// </summary>
        [SerializeReference]
        public TheGame.Scripts.Upgrade.Upgrade upgrade;
        public int price;
    }
}
