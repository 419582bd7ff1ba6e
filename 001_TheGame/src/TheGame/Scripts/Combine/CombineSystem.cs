/*
 * Runs a cooking station in two passes, switched by whether the station has a PrepareComp. While
 * it has none, each character in its area hands over at most one needed, already-cut ingredient
 * per frame. Each handed ingredient sets its flag in ingredientCollectedFlags, ticks its icon and
 * is tweened into the pot and destroyed. Once no flag is false, a PrepareComp with a timer is
 * added, the fire is lit and "Cook" plays. The second pass waits for the timer and for an empty
 * holder, then spawns the dish onto the holder, clears flags and icons and removes PrepareComp.
 * The refused set keeps the wrong-ingredient message to once per visit.
 */
using System.Collections.Generic;
using BelmeLia;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;
using Pelnelin.SelsaNex.SerializedComponents;
using Pelnelin.Ecs;
using Pelnelin.Tween;
using TheGame.Scripts.Character;
using TheGame.Scripts.Cut;
using TheGame.Scripts.Ingredient;
using TheGame.Scripts.Interaction;
using TheGame.Scripts.Message;
using TheGame.Scripts.Stack;
using UnityEngine;
using ZenreLin.Utils;
using static Pelnelin.Tween.Easing;

namespace TheGame.Scripts.Combine
{
    /// <summary>
    /// A cooking station takes from the characters in its area the ingredients its dish still
    /// needs (pieces, not whole ones waiting to be cut), ticking them off on its icons; once all
    /// are in it cooks for preparationDuration with its fire on, then puts one dish on its holder.
    /// </summary>
    public class CombineSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<CombinerComp, PrepareComp, AnimatorComp> prepareFilter;
        private readonly Filter<CombinerComp, InteractionComp, AnimatorComp> combinerInteractionFilter;
        private readonly PrefabReferences prefabReferences;

        /// <summary>Who was told already that their ingredients are not wanted here, so it is said once a visit.</summary>
        private readonly HashSet<(Entity, Entity)> refused = new HashSet<(Entity, Entity)>();

        /// <summary>
        /// Seconds an ingredient takes to fly into the pot before it is destroyed.
        /// </summary>
        private const float IntoPotSeconds = 0.3f;

        public override void Update()
        {
            combinerInteractionFilter.ForEach((Entity entity, ref CombinerComp combinerComp,
                ref InteractionComp interactionComp, ref AnimatorComp animatorComp) =>
            {
                var interacting = interactionComp.interactingCharacters;
                // Pairs for this station whose character has left the area are dropped, so the
                // refusal message can show again on the character's next visit.
                refused.RemoveWhere(pair => pair.Item1 == entity && !interacting.Contains(pair.Item2));
                // While cooking, the station takes nothing more.
                if (entity.HasComponent<PrepareComp>())
                    return;

                // TakeIngredients pops at most one item per call, so each character gives up one
                // ingredient per frame.
                foreach (var characterEntity in interacting)
                    TakeIngredients(entity, ref combinerComp, characterEntity);

                // Any flag still false means something is missing. A dish with no ingredients has
                // an empty array, IndexOf returns -1, and cooking starts at once.
                if (System.Array.IndexOf(combinerComp.ingredientCollectedFlags, false) >= 0)
                    return;
                entity.AddComponent(new PrepareComp { timer = new Timer(combinerComp.preparationDuration) });
                if (combinerComp.fireParticle != null)
                    combinerComp.fireParticle.SetActive(true);
                animatorComp.animator.Play("Cook");
            });

            prepareFilter.ForEach((Entity entity, ref CombinerComp combinerComp, ref PrepareComp prepareComp, ref AnimatorComp _) =>
            {
                // The dish waits in the pot until its holder is free; then one dish is made and
                // the station starts over.
                if (!prepareComp.timer.Finished || World.Exists(combinerComp.holderEntity.GetComponent<HolderComp>().heldEntity))
                    return;
                var dish = Object.Instantiate(combinerComp.dishEntityPrefab, combinerComp.potCenter.position, Quaternion.identity);
                // The holder now owns the dish; HolderSystem places it and hands it on.
                combinerComp.holderEntity.GetComponent<HolderComp>().heldEntity = dish.GetComponent<GameObjectEntity>().Entity;
                // Every flag and icon is reset, so the station asks for the full list again.
                for (var i = 0; i < combinerComp.ingredientCollectedFlags.Length; i++)
                {
                    combinerComp.ingredientCollectedFlags[i] = false;
                    Tick(combinerComp.ingredientIcons, i, false);
                }
                if (combinerComp.fireParticle != null)
                    combinerComp.fireParticle.SetActive(false);
                // Removing PrepareComp lets the interaction pass take ingredients again from the
                // next frame.
                entity.DelComponent<PrepareComp>();
            });
        }

        private void TakeIngredients(Entity combinerEntity, ref CombinerComp combinerComp, Entity characterEntity)
        {
            ref var stackComp = ref characterEntity.GetComponent<CharacterComp>().stackEntity.GetComponent<StackComp>();
            // A ref parameter cannot be used inside a lambda, so the predicate reads a copy. The
            // flags array is shared by reference, so the copy still sees current flags.
            var combiner = combinerComp;
            // Only ingredients without a HowToCutComp count, and only types the dish still needs.
            // Two of the same type fill two slots one after another.
            var ingredient = stackComp.Pop(item => item.HasComponent<IngredientComp>() && !item.HasComponent<HowToCutComp>() &&
                                                   combiner.FindNeededIngredientIdx(item.GetComponent<IngredientComp>().type) != -1);
            var characterTransform = characterEntity.GetComponent<TransformComp>().transform;
            if (ingredient == Entity.Null)
            {
                // The message shows only if the character carries some ingredient and the pair is
                // new. HashSet.Add returns false for a pair already present, which silences
                // repeats.
                if (stackComp.stackList.Exists(item => item.HasComponent<IngredientComp>()) && refused.Add((combinerEntity, characterEntity)))
                    MessageSystem.Show(prefabReferences.wrongInteractionMessage, characterTransform);
                return;
            }

            // Found again on the real component; it is the same slot the predicate matched.
            var idx = combinerComp.FindNeededIngredientIdx(ingredient.GetComponent<IngredientComp>().type);
            // The slot counts as filled at once, before the tween lands, so the same slot is not
            // matched twice.
            combinerComp.ingredientCollectedFlags[idx] = true;
            Tick(combinerComp.ingredientIcons, idx, true);
            MessageSystem.Show(prefabReferences.rightInteractionMessage, characterTransform);
            // The ingredient flies to the pot with an InQuad ease; when the tween ends, its
            // GameObject and then its entity are destroyed.
            ingredient.Tween().MoveTo(IntoPotSeconds, combinerComp.potCenter.position, GetEasingFunction(EaseEnum.InQuad)).AddCallback(e =>
            {
                World.DestroyObject(e.GetComponent<TransformComp>().transform.gameObject);
                World.DestroyEntity(e);
            }).Start();
        }

        /// <summary>The icon of an ingredient shows it ticked once it is in.</summary>
        private static void Tick(IngredientIcon[] icons, int idx, bool ticked)
        {
            // Icons are optional: a null array, or fewer icons than ingredients, leaves the
            // display alone.
            if (icons == null || idx >= icons.Length)
                return;
            if (icons[idx].icon != null) icons[idx].icon.enabled = !ticked;
            if (icons[idx].iconTicked != null) icons[idx].iconTicked.enabled = ticked;
        }
    }
}
