/*
 * Makes one juice at a time per maker. When a character in the maker's interaction carries an
 * ingredient of the maker's type, that ingredient is taken from their stack and a coroutine does
 * the making. The coroutine keeps the character busy during the fill animation, then waits for the
 * maker's holder to be empty before placing the juice. It clears the maker's making flag at the
 * end, so Update may start the next juice.
 */
using System.Collections;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;
using TheGame.Scripts.Character;
using TheGame.Scripts.Combine;
using TheGame.Scripts.Ingredient;
using TheGame.Scripts.Interaction;
using TheGame.Scripts.Stack;
using UnityEngine;

namespace TheGame.Scripts.Juice
{
    public class JuiceSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<JuiceMakerComp, InteractionComp> juiceInteractionFilter;

        public override void Update()
        {
            juiceInteractionFilter.ForEach((Entity juiceMakerEntity, ref JuiceMakerComp juiceMakerComp,
                ref InteractionComp interactionComp) =>
            {
                // One juice at a time: the first character bringing the maker's ingredient gives it.
                if (juiceMakerComp.making)
                    return;
                // Characters are tried in list order; one without a matching item is skipped, and
                // the first match ends the search.
                for (var i = 0; i < interactionComp.interactingCharacters.Count; i++)
                {
                    var characterEntity = interactionComp.interactingCharacters[i];
                    var type = juiceMakerComp.ingredient.type;
                    var ingredient = characterEntity.GetComponent<CharacterComp>().stackEntity.GetComponent<StackComp>()
                        .Pop(item => item.HasComponent<IngredientComp>() && item.GetComponent<IngredientComp>().type == type);
                    if (ingredient == Entity.Null)
                        continue;
                    // Setting making before the coroutine starts makes later frames skip this
                    // maker until the coroutine resets it.
                    juiceMakerComp.making = true;
                    StartCoroutine(MakeJuice(juiceMakerEntity, characterEntity, ingredient));
                    return;
                }
            });
        }

        /// <summary>
        /// The character stays busy while the maker squeezes the ingredient and fills the glass;
        /// the juice then goes on the maker's holder once it is free, while the character may go.
        /// </summary>
        private IEnumerator MakeJuice(Entity juiceMakerEntity, Entity characterEntity, Entity ingredientEntity)
        {
            SetBusy(characterEntity, true);
            var juiceMakerComp = juiceMakerEntity.GetComponent<JuiceMakerComp>();
            // The ingredient is used up, so both its object and its entity are destroyed.
            World.DestroyObject(ingredientEntity.GetComponent<TransformComp>().transform.gameObject);
            World.DestroyEntity(ingredientEntity);
            if (juiceMakerComp.iconTick != null)
                juiceMakerComp.iconTick.SetActive(true);
            juiceMakerComp.juiceMakerAnimator.Play(AnimationConstants.Juicemaker_FillTheGlass_State);

            // normalizedTime reaches 1 when the current state on layer 0 has played through once.
            yield return new WaitUntil(() => juiceMakerComp.juiceMakerAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f);
            SetBusy(characterEntity, false);
            // A juice still held blocks the next one; this waits until the held entity no longer
            // exists.
            yield return new WaitUntil(() => !World.Exists(juiceMakerComp.holderEntity.GetComponent<HolderComp>().heldEntity));

            var holderComp = juiceMakerComp.holderEntity.GetComponent<HolderComp>();
            var juice = Object.Instantiate(juiceMakerComp.juiceDishEntityPrefab, holderComp.holdPosition.position, Quaternion.identity);
            juiceMakerComp.holderEntity.GetComponent<HolderComp>().heldEntity = juice.GetComponent<GameObjectEntity>().Entity;
            if (juiceMakerComp.iconTick != null)
                juiceMakerComp.iconTick.SetActive(false);
            juiceMakerEntity.GetComponent<JuiceMakerComp>().making = false;
        }

        private void SetBusy(Entity characterEntity, bool busy)
        {
            // The character may have been destroyed while the coroutine waited.
            if (World.Exists(characterEntity))
                characterEntity.GetComponent<CharacterComp>().isBusy = busy;
        }
    }
}
