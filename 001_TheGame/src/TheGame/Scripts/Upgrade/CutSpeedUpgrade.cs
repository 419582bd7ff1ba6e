/*
 * An upgrade that overwrites the character's cut speed. Apply returns false when the entity has no
 * CharacterComp.
 */
using System;
using UnityEngine;

namespace TheGame.Scripts.Upgrade
{
    [Serializable]
    public class CutSpeedUpgrade : Upgrade
    {
        public float cutSpeed;

        public override bool Apply(Pelnelin.Ecs.Entity characterEntity)
        {
            if (!characterEntity.HasComponent<TheGame.Scripts.Character.CharacterComp>())
                return false;
            characterEntity.GetComponent<TheGame.Scripts.Character.CharacterComp>().cutSpeed = cutSpeed;
            return true;
        }

        public override bool IsBetterThan(Upgrade upgrade)
        {
            // Equal speeds or an upgrade of another kind give false, so the kept upgrade stays.
            return upgrade is CutSpeedUpgrade other && cutSpeed > other.cutSpeed;
        }
    }
}
