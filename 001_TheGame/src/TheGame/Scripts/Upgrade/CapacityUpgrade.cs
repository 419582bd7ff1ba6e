/*
 * An upgrade that overwrites the capacity of the character's stack entity. Apply returns false for
 * entities without a CharacterComp.
 */
using UnityEngine;

namespace TheGame.Scripts.Upgrade
{
    public class CapacityUpgrade : Upgrade
    {
        public int capacity;

        public override bool Apply(Pelnelin.Ecs.Entity characterEntity)
        {
            if (!characterEntity.HasComponent<TheGame.Scripts.Character.CharacterComp>())
                return false;
            // The value is replaced rather than added, so applying a smaller capacity lowers it.
            characterEntity.GetComponent<TheGame.Scripts.Character.CharacterComp>().stackEntity
                .GetComponent<TheGame.Scripts.Stack.StackComp>().capacity = capacity;
            return true;
        }

        public override bool IsBetterThan(Upgrade upgrade)
        {
            // Only another capacity upgrade with a strictly lower capacity loses.
            return upgrade is CapacityUpgrade other && capacity > other.capacity;
        }
    }
}
