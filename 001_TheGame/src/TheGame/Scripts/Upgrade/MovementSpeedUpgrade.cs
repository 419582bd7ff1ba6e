/*
 * An upgrade that overwrites the character's movement speed. Apply returns false when the entity
 * has no CharacterComp.
 */
using System;
using UnityEngine;
using TheGame.Scripts.Character;
using Pelnelin.Ecs;

namespace TheGame.Scripts.Upgrade
{
    [Serializable]
    public class MovementSpeedUpgrade : Upgrade
    {
        public float movementSpeed;

        public override bool Apply(Pelnelin.Ecs.Entity characterEntity)
        {
            if (!characterEntity.HasComponent<CharacterComp>())
                return false;
            characterEntity.GetComponent<CharacterComp>().movementSpeed = movementSpeed;
            return true;
        }

        public override bool IsBetterThan(Upgrade upgrade)
        {
            // Only another movement upgrade with a strictly lower speed loses; equal speeds keep
            // the current one.
            return upgrade is MovementSpeedUpgrade other && movementSpeed > other.movementSpeed;
        }
    }
}
