using System.Collections;
using Pelnelin.Ecs;
using BelmeLia.Character;
using TheGame.Scripts.Interaction;
using UnityEngine;

namespace TheGame.Scripts.Juice
{
    /// <summary>
    /// Starts a juice coroutine for each character inside a juice maker's interaction area.
    /// </summary>
    public class JuiceSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<JuiceMakerComp, InteractionComp> juiceInteractionFilter;

        public override void Update()
        {
            juiceInteractionFilter.ForEach((Entity juiceMakerEntity, ref JuiceMakerComp juiceMakerComp,
                ref InteractionComp interactionComp) =>
            {
                for (var i = 0; i < interactionComp.interactingCharacters.Count; i++)
                {
                    // One coroutine is started per interacting character per frame while the
                    // entity exists.
                    StartCoroutine(MakeJuice(juiceMakerEntity, interactionComp.interactingCharacters[i]));
                }
            });
        }

        /// <summary>
        /// Keeps the character marked busy until its entity no longer exists.
        /// </summary>
        private IEnumerator MakeJuice(Entity juiceMakerEntity, Entity characterEntity)
        {
            World.DestroyEntity(juiceMakerEntity);
            
            CharacterComp characterComp = World.GetComponent<CharacterComp>(characterEntity);

            if (!characterComp.isBusy)
            {
                characterComp.isBusy = true;
            }

            // Waits on the character entity, not on the juice maker, which is already destroyed
            // above.
            yield return new WaitUntil(() => !World.Exists(characterEntity));

            characterComp.isBusy = false;
        }
    }
}
