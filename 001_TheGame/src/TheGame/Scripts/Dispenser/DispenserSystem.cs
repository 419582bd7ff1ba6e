using Pelnelin.SelsaNex.Components;
using Pelnelin.SelsaNex.SerializedComponents;
using Pelnelin.Ecs;
using BelmeLia.Collectibles;
using TheGame.Scripts.Interaction;
using UnityEngine;

namespace TheGame.Scripts.Dispenser
{
    /// <summary>
    /// Spawns the dispenser's product once on its first frame and again after each interaction.
    /// </summary>
    public class DispenserSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<DispenserComp> dispenserInitFilter;
        private readonly Filter<DispenserComp, InteractionComp, AnimatorComp> dispenserInteractionRequestFilter;
        public override void Update()
        {
            dispenserInitFilter.ForEach((Entity entity, ref DispenserComp dispenserComp) =>
            {
                // The flag makes sure the initial spawn happens only once per dispenser.
                if(dispenserComp.isFirstRun)
                {
                    World.AddComponent(entity, new SpawnerComp
                    {
                        target = dispenserComp.target,
                        product = dispenserComp.product,
                        offset = dispenserComp.offset,
                        parent = dispenserComp.parent,
                        spawnType = dispenserComp.spawnType,
                    });
                    dispenserComp.isFirstRun = false;
                }
            });
            
            dispenserInteractionRequestFilter.ForEach((Entity dispenserEntity, ref DispenserComp dispenserComp, 
                ref InteractionComp interactionComp, ref AnimatorComp animatorComp) =>
            {
                // Nothing happens until a character is in the interaction area.
                if(interactionComp.interactingCharacters.Count == 0)
                {
                    return;
                }

                animatorComp.animator.SetBool("Spawn", true);
                // A copy is taken because the ref parameter cannot be captured by the delayed
                // lambdas.
                DispenserComp dispenser = dispenserComp;
                // A new coroutine chain starts every frame a character stays in the area.
                StartCoroutine(DoAfterTime(dispenser.spawnDelay, () => 
                {
                    World.AddComponent(dispenserEntity, new SpawnerComp
                    {
                        target = dispenser.target,
                        product = dispenser.product,
                        offset = dispenser.offset,
                        parent = dispenser.parent,
                        spawnType = dispenser.spawnType,
                    });

                    StartCoroutine(DoAfterTime(dispenser.destroyDelay, () => 
                    {
                        // Skipped when the entity no longer has renderers.
                        World.TryGetComponent.WithComponentDoAction(dispenserEntity, (ref RenderersComponent renderersComponent) => 
                        {
                            for(var i = 0; i < renderersComponent.renderers.Count; i++)
                            {
                                Object.Destroy(renderersComponent.renderers[i]);
                            }

                        });
                    }));
                    
                    // Runs independently of the destroy delay, so fadeDelay and destroyDelay can
                    // finish in either order.
                    StartCoroutine(DoAfterTime(dispenser.fadeDelay, () =>
                    {
                        World.TryGetComponent.WithComponentDoAction(dispenserEntity, (ref BehaviourComponent behaviourComponent) =>
                        {
                            behaviourComponent.enabled = false;
                        });
                    }));
                }));
            });
        }
    }
}
