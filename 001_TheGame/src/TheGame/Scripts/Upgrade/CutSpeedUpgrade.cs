using System;
using UnityEngine;

namespace TheGame.Scripts.Upgrade
{
    [Serializable]
    public class CutSpeedUpgrade : Upgrade
    {
        /// <summary>
        /// Cutting speed this upgrade grants.
        /// </summary>
        public float cutSpeed;

        public override bool Apply(Pelnelin.Ecs.Entity characterEntity)
        {
            return default(bool);
        }

        public override bool IsBetterThan(Upgrade upgrade)
        {
            return default(bool);
        }
    }
}
