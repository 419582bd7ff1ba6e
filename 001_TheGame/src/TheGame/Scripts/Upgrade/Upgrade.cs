/*
 * Base for character upgrades that apply themselves to an entity and compare with another upgrade.
 * GetIdx gives each kind a slot number.
 */
using System;
using UnityEngine;

namespace TheGame.Scripts.Upgrade
{
    [Serializable]
    public abstract class Upgrade
    {
        public abstract bool Apply(Pelnelin.Ecs.Entity characterEntity);
        public abstract bool IsBetterThan(Upgrade upgrade);

        public static int GetIdx(Upgrade upgrade)
        {
            switch (upgrade)
            {
                case MovementSpeedUpgrade _: return 0;
                case CutSpeedUpgrade _: return 1;
                case CapacityUpgrade _: return 2;
                // Null also lands here, because it matches no type pattern.
                default: return -1;
            }
        }
    }
}
