using System.Collections.Generic;
using Pelnelin.SelsaNex.SerializedComponents;
using Pelnelin.Ecs;
using TheGame.Scripts.Ingredient;
using TheGame.Scripts.Interaction;
using UnityEngine;

namespace TheGame.Scripts.Combine
{
    /// <summary>
    /// Takes ingredient carts from callers interacting with a combiner, gives one warning message
    /// per accepted cart, starts the cook animation, and advances preparation timers.
    /// </summary>
    public class CombineSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<CombinerComp> combinerInitFilter = Filter<CombinerComp>.CreateWithEntity();
        private readonly Filter<CombinerComp, PrepareComp, AnimatorComp> prepareFilter = Filter<CombinerComp, PrepareComp, AnimatorComp>.CreateWithEntity();
        private readonly Filter<CombinerComp, InteractionComp, AnimatorComp> combinerInteractionFilter = Filter<CombinerComp, InteractionComp, AnimatorComp>.CreateWithEntity();

        private readonly List<Entity> ingredientCartBuffer = new List<Entity>();
        private readonly List<int> ingredientIndexBuffer = new List<int>();

        public override void Update()
        {
            // Runs before any iteration. The buffers are cleared so accepted carts are never
            // carried over from an earlier frame.
            combinerInitFilter.EnsurePool();
            ingredientCartBuffer.Clear();
            ingredientIndexBuffer.Clear();
            
            combinerInteractionFilter.Iterate((Entity entity, ref CombinerComp combinerComp,
                ref InteractionComp interactionComp, ref AnimatorComp animatorComp) =>
            {
                // With no caller, or a caller holding nothing, this combiner is skipped.
                if (!interactionComp.hasCaller)
                    return;

                var holderStorage = interactionComp.callerEntity.GetStorage<HolderComp>();
                if (!holderStorage.TryGetComponent(interactionComp.callerEntity, out var holderComp))
                    return;

                if (!holderComp.hasEntity || !holderComp.entity.TryGetMasterEntity(out var ingredientCartEntity))
                    return;

                if (ingredientCartEntity.HasComponent<IngredientCartComp>())
                {
                    var ingredientCartData = ingredientCartEntity.GetComponent<IngredientCartComp>();

                    // Only the first child cart is checked. If it is not an ingredient, or not
                    // needed, the whole cart is refused.
                    if (!ingredientCartData.IngredientCarts.TryGetMasterEntity(out var firstChild))
                        return;

                    if (!firstChild.HasComponent<IngredientComp>())
                        return;

                    var firstComp = firstChild.GetComponent<IngredientComp>();
                    var doesIngredientNeeded =
                        combinerComp.FindNeededIngredientIdx(firstComp.ingredientType);
                    // -1 means not needed. FindNeededIngredientIdx currently always returns -1, so
                    // nothing is ever accepted.
                    if (doesIngredientNeeded == -1)
                        return;

                    ingredientCartBuffer.Add(ingredientCartEntity);
                    ingredientIndexBuffer.Add(doesIngredientNeeded);
                }
            }, world);

            // Removal waits until the iteration has finished, so no entity is changed while the
            // filter is walking.
            if (ingredientIndexBuffer.Count > 0)
            {
                // Walks backward. One child cart is removed per accepted entry.
                for (var i = ingredientCartBuffer.Count - 1; i >= 0; --i)
                    ingredientCartBuffer[i].GetComponent<IngredientCartComp>().IngredientCarts.Remove();
                
                // One message for each accepted cart. The index itself is not used.
                foreach (var idx in ingredientIndexBuffer)
                    world.GetWorldEntity().GetComponent<HolderManagerComp>().Managers[ManagerIndex.FloatingTextManagerIdx]
                        .GetEntity().GetComponent<FloatingTextManagerComp>()
                        .EnqueueWarning("The right choice.");

                // Every preparing combiner is turned and played, not only the one that accepted
                // the cart.
                prepareFilter.Iterate(((Entity entity, ref CombinerComp _, ref PrepareComp prepareComp, ref AnimatorComp animatorComp) =>
                {
                    animatorComp.animator.transform.localRotation = Quaternion.AngleAxis(-90f, Vector3.up);
                    animatorComp.animator.Play("Cook");
                }));
            }

            // Runs every frame, whether or not anything was accepted.
            prepareFilter.Iterate(((Entity _, ref CombinerComp combinerComp, ref PrepareComp prepareComp, ref AnimatorComp _) =>
            {
                prepareComp.currentTimestamp += Time.deltaTime;
                // The timer is never reset here, so a dish is instantiated every frame once the
                // duration is reached. With a duration of 3 and steps of 0.02 s, that starts on
                // about the 150th frame.
                if (prepareComp.currentTimestamp >= combinerComp.preparationDuration)
                {
                    var dish = Object.Instantiate(combinerComp.dishEntityPrefab, combinerComp.potCenter.position, Quaternion.identity);
                }
            }));
        }
    }
}
