/*
 * Each frame rebuilds which characters interact with which interactable, from the trigger events
 * of interaction areas. Areas keep their own list of the characters inside across frames, updated
 * from enter and exit events. Every InteractionComp list and every RequestInteractionComp are
 * cleared at the start of Update and raised again from those area lists. A character joins an
 * interactable's list only while it is not busy, so the busy flag set by JuiceSystem keeps it out
 * of new interactions. The last pass picks the first listed character as requester and marks the
 * interaction started.
 */
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;
using Pelnelin.SelsaNex.PhysicsIntegration;
using Pelnelin.Ecs;
using TheGame.Scripts.Character;
using UnityEngine;

namespace TheGame.Scripts.Interaction
{
    public class InteractionSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<InteractionAreaComp, TransformComp> interactionAreaFilter;
        private readonly Filter<RequestInteractionComp> interactionRequestFilter = default;
        private readonly Filter<InteractionComp> interactionFilter = default;

        /// <summary>
        /// The three passes must run in this order: clear first, then fill from the areas, then
        /// choose requesters from the filled lists.
        /// </summary>
        public override void Update()
        {
            // Requests last while a character stands in an area: they are dropped here and raised
            // again below for the characters still in one.
            interactionRequestFilter.ForEach((Entity entity, ref RequestInteractionComp requestInteractionComp) =>
            {
                entity.DelComponent<RequestInteractionComp>();
            });
            interactionFilter.ForEach((ref InteractionComp interactionComp) => interactionComp.interactingCharacters.Clear());
            
            interactionAreaFilter.ForEach((Entity entity, ref InteractionAreaComp interactionAreaComp, ref TransformComp transformComp) =>
            {
                UpdateCharactersInArea(entity, ref interactionAreaComp);
                var inArea = interactionAreaComp.interactingCharacters.Count > 0;
                if (interactionAreaComp.active != null) interactionAreaComp.active.SetActive(inArea);
                if (interactionAreaComp.idle != null) interactionAreaComp.idle.SetActive(!inArea);

                Entity interactableEntity = interactionAreaComp.interactableEntity;
                // An area whose interactable has no InteractionComp still tracks characters and
                // toggles its objects, but it feeds no interaction.
                if (!interactableEntity.HasComponent<InteractionComp>())
                    return;
                ref var interactionComp = ref interactableEntity.GetComponent<InteractionComp>();
                foreach (var characterEntity in interactionAreaComp.interactingCharacters)
                {
                    characterEntity.AddComponent(new RequestInteractionComp { inArea = true });
                    // The Contains check keeps a character listed once when several areas serve
                    // the same interactable.
                    if (CanInteract(characterEntity, interactableEntity) && !interactionComp.interactingCharacters.Contains(characterEntity))
                        interactionComp.interactingCharacters.Add(characterEntity);
                }
            });

            // The first character keeps the interaction; who is in the area is told to the
            // interactable too.
            interactionFilter.ForEach((Entity entity, ref InteractionComp interactionComp) =>
            {
                // With an empty list the requester is Entity.Null and started is false.
                interactionComp.requesterEntity = interactionComp.interactingCharacters.Count > 0 ? interactionComp.interactingCharacters[0] : Entity.Null;
                interactionComp.started = interactionComp.requesterEntity != Entity.Null;
                entity.AddComponent(new HasRequesterComp { requesters = interactionComp.interactingCharacters, inArea = interactionComp.started });
            });
        }

        /// <summary>
        /// The area's trigger says who came in and who left: characters (entities with a
        /// CharacterComp) on the requester layers, or on any layer when none is set.
        /// </summary>
        private void UpdateCharactersInArea(Entity areaEntity, ref InteractionAreaComp interactionAreaComp)
        {
            var characters = interactionAreaComp.interactingCharacters;
            // Enter events add only characters not yet listed. Exit events remove, and removing
            // Entity.Null for a non-character collider changes nothing.
            if (areaEntity.HasComponent<TriggerEnteredEventComp>())
                foreach (var collider in areaEntity.GetComponent<TriggerEnteredEventComp>().colliders)
                {
                    var character = CharacterOf(collider, interactionAreaComp.requesterLayerMask);
                    if (character != Entity.Null && !characters.Contains(character)) characters.Add(character);
                }
            if (areaEntity.HasComponent<TriggerExitEventComp>())
                foreach (var collider in areaEntity.GetComponent<TriggerExitEventComp>().colliders)
                    characters.Remove(CharacterOf(collider, interactionAreaComp.requesterLayerMask));
            // Dropping entities that no longer exist keeps destroyed characters out even without
            // an exit event.
            characters.RemoveAll(character => !World.Exists(character));
        }

        private static Entity CharacterOf(Collider collider, LayerMask requesterLayerMask)
        {
            // A mask of 0 accepts any layer; otherwise the collider's layer bit must be set, e.g.
            // layer 8 needs bit 256 in the mask.
            if (collider == null || requesterLayerMask != 0 && (requesterLayerMask & (1 << collider.gameObject.layer)) == 0)
                return Entity.Null;
            // The nearest GameObjectEntity on the collider or its parents must carry a
            // CharacterComp, so a character's child colliders count as that character.
            var gameObjectEntity = collider.GetComponentInParent<GameObjectEntity>();
            return gameObjectEntity != null && gameObjectEntity.Entity.HasComponent<CharacterComp>() ? gameObjectEntity.Entity : Entity.Null;
        }

        /// <summary>
        /// A character busy with another interaction (making a juice) starts no new one.
        /// </summary>
        private bool CanInteract(Entity characterEntity, Entity interactableEntity)
        {
            return !characterEntity.GetComponent<CharacterComp>().isBusy;
        }
    }
}
