using System;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.SerializedComponents;
using Pelnelin.Ecs;
using TheGame.Scripts.Ingredient;
using TheGame.Scripts.Utility;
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
        /// Always -1, meaning no ingredient type is ever needed.
        /// </summary>
        public int FindNeededIngredientIdx(IngredientComp.Type ingredientType) => -1;
    }

    public class CombinerSerialized : SerializedComponent<CombinerComp>
    {
        public GameObjectEntity holderEntity;
        /// <summary>
        /// Returns null, so no component data comes from here.
        /// </summary>
        public override object GetComponentData(World world)
        {
            return null;
        }
    }
}
