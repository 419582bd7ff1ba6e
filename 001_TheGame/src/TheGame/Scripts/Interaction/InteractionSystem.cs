using System.Collections.Generic;
using Pelnelin;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;
using Pelnelin.Ecs;
using BelmeLia;
using BelmeLia.Character;
using BelmeLia.Collectibles;
using ZenreLin;
using TheGame.Scripts.Juice;
using TheGame.Scripts.Localization;
using TheGame.Scripts.Money;
using UnityEngine;

using Object = UnityEngine.Object;

namespace TheGame.Scripts.Interaction
{
    /// <summary>
    /// Matches characters inside interaction areas to interactables found in each area and records
    /// who is requesting each one.
    /// </summary>
    public class InteractionSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<InteractionAreaComp, TransformComp> interactionAreaFilter;
        private readonly Filter<RequestInteractionComp> interactionRequestFilter = default;
        private readonly PrefabReferences prefabReferences = default;

        private readonly Collider[] results = new Collider[32];
        private readonly ListPool<Entity> entityListPool = default;

        public override void Awake()
        {
            // Every pending request gets a fresh requester component once at startup.
            interactionRequestFilter.ForEach((ref RequestInteractionComp requestInteractionComp) =>
                {
                    requestInteractionComp.BaseRequester.Value = new HasRequesterComp();
                });
        }

        public override void Update()
        {
            // Requests live for one frame; they are removed before areas are processed.
            interactionRequestFilter.ForEach((Entity entity, ref RequestInteractionComp requestInteractionComp) =>
            {
                World.RemoveComponent<RequestInteractionComp>(entity);
            });
            
            interactionAreaFilter.ForEach((Entity entity, ref InteractionAreaComp interactionAreaComp, ref TransformComp transformComp) =>
            {
                // Only the bounds' center and extents are used, with no rotation, so the box stays
                // axis-aligned.
                int size = Physics.OverlapBoxNonAlloc(interactionAreaComp.detectionBounds.Value.center, 
                    interactionAreaComp.detectionBounds.Value.extents, results, Quaternion.identity, interactionAreaComp.layerMask);
                
                // Hits are copied into a pooled list so the shared results buffer can be reused
                // for the next area.
                List<Entity> interactableEntities = entityListPool.Get();
                
                // The buffer holds 32 hits; extra colliders are ignored this frame.
                for (int i = 0; i < Mathf.Min(size, results.Length); i++)
                {
                    if (!results[i].TryGetComponent(out GameObjectEntity gameObjectEntity))
                        continue;
                    
                    interactableEntities.Add(gameObjectEntity.Entity);
                }
                
                // Add Request Componentes
                for (int i = 0; i < interactionAreaComp.interactingCharacters.Count; i++)
                {
                    Entity characterEntity = interactionAreaComp.interactingCharacters[i];

                    for (int j = 0; j < interactableEntities.Count; j++)
                    {
                        Entity interactableEntity = interactableEntities[j];
                        
                        // Every interactable found must carry an InteractionComp, or this lookup
                        // fails.
                        HasRequesterComp hasRequesterComp = World.GetComponent<InteractionComp>(interactableEntity).hasRequesterComp;

                        // We have a requester of this action
                        if (hasRequesterComp.isUI && interactionAreaComp.isPlayer)
                        {
                            World.UpdateComponent<HasRequesterComp>(interactableEntity,  (ref HasRequesterComp component) =>
                            {
                                // A UI requester with a player area always takes the slot for this
                                // area, overwriting any earlier character.
                                component = hasRequesterComp;
                                component.Characters[entity] = characterEntity;
                            });
                        }
                        else if (interactionAreaComp.isPlayer != hasRequesterComp.isUI)
                        {
                            // A slot is only claimed when this area has none yet, so the first
                            // character found keeps it.
                            if (!hasRequesterComp.Characters.ContainsKey(entity) && CanInteract(characterEntity, interactableEntity))
                            {
                                World.UpdateComponent<HasRequesterComp>(interactableEntity,  (ref HasRequesterComp component) =>
                                {
                                    component = hasRequesterComp;
                                    component.Characters[entity] = characterEntity;
                                });
                                continue;
                            }
                            
                            // One of the requesters is gone, find another. 
                            // Or maybe the current requester came back but it's taking a while to start the action.
                            // So, only release actions that are no longer in the area. 
                            if (!interactableEntities.Contains(hasRequesterComp.Characters[entity]))
                            {
                                World.UpdateComponent<HasRequesterComp>(interactableEntity,  (ref HasRequesterComp component) =>
                                {
                                    component.Characters.Remove(entity);
                                });
                            }
                        }
                        else
                        {
                            Debug.LogException(new System.Exception("request component error"));
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Writes a fresh requester that maps the requester entity to the interactable.
        /// </summary>
        private void UpdateRequester(Entity requesterEntity, Entity interactableEntity)
        {
            HasRequesterComp hasRequesterComp = HasRequesterComp.Null;
            
            World.UpdateComponent<HasRequesterComp>(interactableEntity,  (ref HasRequesterComp component) =>
            {
                component = hasRequesterComp;
                component.Characters[requesterEntity] = interactableEntity;
            });
        }
        
        /// <summary>
        /// Every pairing is currently allowed.
        /// </summary>
        private bool CanInteract(Entity characterEntity, Entity interactableEntity)
        {
            return true;
        }
    }
}
