/*
 * Each frame, for every holder with an interaction area, snaps the held item onto the hold
 * position. It then gives the item to the first character in the area whose stack has room.
 * Clearing heldEntity to Entity.Null marks the holder empty, which is what CombineSystem waits for
 * before placing its next dish.
 */
using Pelnelin.Ecs;
using Pelnelin.SelsaNex.Components;
using Pelnelin.SelsaNex.Input;
using TheGame.Scripts.Character;
using TheGame.Scripts.Interaction;
using TheGame.Scripts.Stack;
using UnityEngine;

namespace TheGame.Scripts.Combine
{
    public class HolderSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<HolderComp, InteractionComp> holderInteractionFilter;

        /// <summary>
        /// What a holder holds sits at its hold position; a character in its area with room on
        /// its stack takes it.
        /// </summary>
        public override void Update()
        {
            holderInteractionFilter.ForEach(((Entity entity, ref HolderComp holderComp, ref InteractionComp interactionComp) =>
            {
                // Runs before the existence check, so a held item is placed even when no one is
                // nearby.
                DrawHeldEntity.DrawSetParentEntity(entity, World);
                if (!World.Exists(holderComp.heldEntity))
                    return;
                foreach (var characterEntity in interactionComp.interactingCharacters)
                {
                    ref var stackComp = ref characterEntity.GetComponent<CharacterComp>().stackEntity.GetComponent<StackComp>();
                    if (stackComp.IsFull)
                        continue;
                    // The item is detached from the hold position before the stack takes it.
                    holderComp.heldEntity.GetComponent<TransformComp>().transform.SetParent(null);
                    stackComp.Push(holderComp.heldEntity, characterEntity.HasComponent<JoystickListenerComp>());
                    // Once the holder is empty, DrawSetParentEntity no longer touches the item.
                    holderComp.heldEntity = Entity.Null;
                    // Only one character receives the item; the others keep looking at an empty
                    // holder.
                    return;
                }
            }));
        }
    }

    /// <summary>Puts what a holder holds on its hold position, as a child of it.</summary>
    public static class DrawHeldEntity
    {
        public static void DrawSetParentEntity(Entity holderEntity, World world)
        {
            var holderComp = holderEntity.GetComponent<HolderComp>();
            if (!world.Exists(holderComp.heldEntity) || !holderComp.heldEntity.HasComponent<TransformComp>())
                return;
            var held = holderComp.heldEntity.GetComponent<TransformComp>().transform;
            // Reparenting happens only on change, but the local position and rotation are zeroed
            // every frame, pinning the item to the hold point.
            if (held.parent != holderComp.holdPosition)
                held.SetParent(holderComp.holdPosition);
            held.localPosition = Vector3.zero;
            held.localRotation = Quaternion.identity;
        }
    }
}
