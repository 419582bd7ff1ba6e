using System.Collections.Generic;
using BelmeLia;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;
using Pelnelin.SelsaNex.SerializedComponents;
using Pelnelin.Ecs;
using TheGame.Scripts.Character;
using TheGame.Scripts.Interaction;
using TheGame.Scripts.Message;
using TheGame.Scripts.Stack;
using UnityEngine;

namespace TheGame.Scripts.Dispenser
{
    /// <summary>
    /// A dispenser hands its item (entityPrefab) to each character in its area, one every
    /// spawnDelay seconds, made at its spawn positions in turn, onto the character's stack until
    /// the stack is full.
    /// </summary>
    public class DispenserSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<DispenserComp, InteractionComp, AnimatorComp> dispenserInteractionRequestFilter;
        private readonly PrefabReferences prefabReferences;

        /// <summary>Who was told already that their stack is full, so it is said once a visit.</summary>
        private readonly HashSet<(Entity, Entity)> toldFull = new HashSet<(Entity, Entity)>();

        public override void Update()
        {
            dispenserInteractionRequestFilter.ForEach((Entity dispenserEntity, ref DispenserComp dispenserComp, 
                ref InteractionComp interactionComp, ref AnimatorComp animatorComp) =>
            {
                var giving = interactionComp.interactingCharacters.Count > 0;
                var interacting = interactionComp.interactingCharacters;
                toldFull.RemoveWhere(pair => pair.Item1 == dispenserEntity && !interacting.Contains(pair.Item2));
                animatorComp.animator.SetBool("Spawn", giving);
                // Nothing happens until a character is in the interaction area; one who comes in
                // gets the first item at once.
                if (!giving)
                {
                    dispenserComp.giveTimer = 0f;
                    return;
                }

                dispenserComp.giveTimer -= World.DeltaTime;
                if (dispenserComp.giveTimer > 0f)
                    return;
                dispenserComp.giveTimer = dispenserComp.spawnDelay;

                foreach (var characterEntity in interactionComp.interactingCharacters)
                {
                    ref var stackComp = ref characterEntity.GetComponent<CharacterComp>().stackEntity.GetComponent<StackComp>();
                    if (stackComp.IsFull)
                    {
                        if (toldFull.Add((dispenserEntity, characterEntity)))
                            MessageSystem.Show(prefabReferences.maxedMessage, characterEntity.GetComponent<TransformComp>().transform);
                        continue;
                    }

                    var spawnPoint = dispenserComp.spawnPositions.Length > 0
                        ? dispenserComp.spawnPositions[dispenserComp.giveIdx++ % dispenserComp.spawnPositions.Length]
                        : dispenserEntity.GetComponent<TransformComp>().transform;
                    var item = Object.Instantiate(dispenserComp.entityPrefab, spawnPoint.position, spawnPoint.rotation);
                    stackComp.Push(item.GetComponent<GameObjectEntity>().Entity, true);
                }
            });
        }
    }
}
