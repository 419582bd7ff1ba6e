using System;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.SerializedComponents;
using Pelnelin.Ecs;
using TheGame.Scripts.Ingredient;
using UnityEngine;

namespace TheGame.Scripts.Combine
{
    /// <summary>
    /// Data for a cooking station.
    /// </summary>
    [Serializable]
    public struct CombinerComp : IComponent
    {
        /// <summary>
        /// Not serialized, so it is null until filled at runtime.
        /// </summary>
        [NonSerialized] public bool[] ingredientCollectedFlags;
        public IngredientIcon[] ingredientIcons;
        public Transform potCenter;

        public Dish.DishScriptable dish;
        public GameObject dishEntityPrefab;
        public float preparationDuration;
        public GameObject fireParticle;
        public Entity holderEntity;

        /// <summary>
        /// The index in dish.ingredients of an ingredient of this type not yet collected, or -1
        /// when the dish needs no more of it.
        /// </summary>
        public int FindNeededIngredientIdx(IngredientComp.Type ingredientType)
        {
            for (var i = 0; i < dish.ingredients.Length; i++)
                if (!ingredientCollectedFlags[i] && dish.ingredients[i].type == ingredientType)
                    return i;
            return -1;
        }
    }

    public class CombinerSerialized : SerializedComponent<CombinerComp>
    {
        public GameObjectEntity holderEntity;

        /// <summary>Nothing is collected at the start; the holder the dish goes on is passed on as an entity.</summary>
        public override object GetComponentData(World world)
        {
            var comp = serializedData;
            holderEntity.Convert(world);
            comp.holderEntity = holderEntity.Entity;
            comp.ingredientCollectedFlags = new bool[comp.dish.ingredients.Length];
            return comp;
        }
    }
}
