using System.Collections;
using System.Collections.Generic;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex.Components;
using Pelnelin.SelsaNex.Input;
using TheGame.Scripts.Character;
using TheGame.Scripts.Interaction;
using TheGame.Scripts.Ingredient;
using TheGame.Scripts.Stack;
using UnityEngine;

namespace TheGame.Scripts.Cut
{
    /// <summary>
    /// Moves ingredients from a character onto a cutter and stacks the cut pieces back on the
    /// carrier.
    /// A character at a cutting board with whole ingredients (items that have a HowToCutComp) on
    /// its stack cuts them one by one: each moves onto the board, the knife cuts it in
    /// 1 / cutSpeed seconds, and its pieces go back onto the character's stack.
    /// </summary>
    public class CutSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<CutterComp> cutterInitFilter;
        private readonly Filter<CutterComp, InteractionComp> cutInteractionFilter;

        /// <summary>The knives wait at their rest position.</summary>
        public override void Awake()
        {
            cutterInitFilter.ForEach((ref CutterComp cutterComp) =>
            {
                if (cutterComp.knifeTransform != null && cutterComp.knifeRestPosTransform != null)
                    cutterComp.knifeTransform.position = cutterComp.knifeRestPosTransform.position;
            });
        }
 
        public override void Update()
        {
            cutInteractionFilter.ForEach(Cut);
        }

        /// <summary>A free board takes the first character in its area that brought something to cut.</summary>
        private void Cut(Pelnelin.Ecs.Entity cutterEntity, ref CutterComp cutterComp, ref InteractionComp interactionComp)
        {
            if (cutterComp.cutting)
                return;
            foreach (var characterEntity in interactionComp.interactingCharacters)
            {
                if (GetCuttables(characterEntity).Count == 0)
                    continue;
                cutterComp.cutting = true;
                StartCoroutine(Cut(characterEntity, cutterEntity));
                return;
            }
        }

        /// <summary>The whole ingredients on the character's stack.</summary>
        static List<Pelnelin.Ecs.Entity> GetCuttables(Pelnelin.Ecs.Entity characterEntity)
        {
            var stack = characterEntity.GetComponent<CharacterComp>().stackEntity.GetComponent<StackComp>().stackList;
            return stack.FindAll(item => item.HasComponent<HowToCutComp>());
        }

        IEnumerator Cut(Pelnelin.Ecs.Entity characterEntity, Pelnelin.Ecs.Entity cutterEntity)
        {
            var cutterComp = cutterEntity.GetComponent<CutterComp>();
            var isPlayer = characterEntity.HasComponent<JoystickListenerComp>();
            while (World.Exists(characterEntity) && World.Exists(cutterEntity) &&
                   cutterEntity.GetComponent<InteractionComp>().interactingCharacters.Contains(characterEntity))
            {
                var whole = characterEntity.GetComponent<CharacterComp>().stackEntity.GetComponent<StackComp>()
                    .Pop(item => item.HasComponent<HowToCutComp>());
                if (whole == Pelnelin.Ecs.Entity.Null)
                    break;

                // The ingredient lies on the board while the knife cuts it.
                var wholeTransform = whole.GetComponent<TransformComp>().transform;
                wholeTransform.position = cutterComp.cutPosTransform.position;
                if (cutterComp.knifeAnimator != null)
                    cutterComp.knifeAnimator.Play(AnimationConstants.Knife_Cut_State);
                var cutSpeed = characterEntity.GetComponent<CharacterComp>().cutSpeed;
                yield return new WaitForSeconds(1f / Mathf.Max(cutSpeed, 0.01f));

                var howToCutComp = whole.GetComponent<HowToCutComp>();
                if (howToCutComp.particleEntityPrefab != null)
                    Object.Instantiate(howToCutComp.particleEntityPrefab, cutterComp.cutPosTransform.position, Quaternion.identity);
                AddToStack(characterEntity, new List<Pelnelin.Ecs.Entity>(howToCutComp.pieces), howToCutComp,
                    whole.GetComponent<IngredientComp>().type, isPlayer);
                World.DestroyObject(wholeTransform.gameObject);
                World.DestroyEntity(whole);
            }

            if (World.Exists(cutterEntity))
                FreeCutter(ref cutterEntity.GetComponent<CutterComp>());
        }

        /// <summary>The board is free again and its knife back at rest.</summary>
        static void FreeCutter(ref CutterComp cutter)
        {
            cutter.cutting = false;
            if (cutter.knifeTransform != null && cutter.knifeRestPosTransform != null)
                cutter.knifeTransform.position = cutter.knifeRestPosTransform.position;
        }

        /// <summary>
        /// The pieces leave the whole ingredient, show, and go onto the character's stack while it
        /// has room, stacked pieceHeight apart (the player feels each land).
        /// </summary>
        void AddToStack(Pelnelin.Ecs.Entity characterEntity, List<Pelnelin.Ecs.Entity> pieces, HowToCutComp howToCutComp,
            IngredientComp.Type ingredientType, bool isPlayer)
        {
            ref var stackComp = ref characterEntity.GetComponent<CharacterComp>().stackEntity.GetComponent<StackComp>();
            foreach (var piece in pieces)
            {
                // A piece that finds the stack full goes with the whole ingredient.
                if (stackComp.IsFull)
                {
                    World.DestroyEntity(piece);
                    continue;
                }
                var pieceTransform = piece.GetComponent<TransformComp>().transform;
                pieceTransform.SetParent(null);
                pieceTransform.gameObject.SetActive(true);
                if (!piece.HasComponent<IngredientComp>())
                    piece.AddComponent(new IngredientComp { type = ingredientType });
                piece.AddComponent(new StackInfoComp { height = howToCutComp.pieceHeight });
                stackComp.Push(piece, isPlayer);
            }
        }
    }
}
