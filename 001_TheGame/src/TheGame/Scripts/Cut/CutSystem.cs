using System;
using System.Collections;
using System.Collections.Generic;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using TheGame.Scripts.Callback;
using TheGame.Scripts.Extensions;
using TheGame.Scripts.Interaction;
using BelmeLia.Character;
using TheGame.Scripts.Currency;
using TheGame.Scripts.Ingredient;
using UnityEngine;

namespace TheGame.Scripts.Cut
{
    /// <summary>
    /// Moves ingredients from a character onto a cutter and stacks the cut pieces back on the
    /// carrier.
    /// </summary>
    public class CutSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<CutterComp> cutterInitFilter;
        private readonly Filter<CutterComp, InteractionComp> cutInteractionFilter;
 
        public override void Update()
        {
        }

        private void Cut(Pelnelin.Ecs.Entity cutterEntity, ref CutterComp cutterComp, ref InteractionComp interactionComp)
        {

        }

        /// <summary>
        /// Static, so it depends only on the character entity it is given.
        /// </summary>
        static List<Pelnelin.Ecs.Entity> GetCuttables(Pelnelin.Ecs.Entity characterEntity)
        {
            return null;
        }

        /// <summary>
        /// Coroutine overload of Cut; the ref overload above handles the interaction event.
        /// </summary>
        IEnumerator Cut(Pelnelin.Ecs.Entity characterEntity, Pelnelin.Ecs.Entity cutterEntity)
        {
            yield break;
        }

        /// <summary>
        /// The isPlayer flag lets the stacking step treat players and helpers differently.
        /// </summary>
        void AddToStack(Pelnelin.Ecs.Entity characterEntity, List<Pelnelin.Ecs.Entity> pieces, HowToCutComp howToCutComp,
            IngredientComp.Type ingredientType, bool isPlayer)
        {

        }
    }
}
