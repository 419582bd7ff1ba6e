/*
 * Tags a dish entity with one of four dish kinds, and DishSerialized lets the kind be set in the
 * inspector.
 */
using System;
using Pelnelin.Ecs;

namespace TheGame.Scripts.Dish
{
    [System.Serializable]
    public struct DishComp : IComponent
    {
        public Type type;

        /// <summary>
        /// Unity stores enum fields as integers, so inserting or reordering members shifts dish
        /// kinds that are already authored.
        /// </summary>
        public enum Type 
        {
            TomatoSoup,
            Ratatouille,
            FrenchFries,
            Lemonade
        }
    }

    public class DishSerialized : Pelnelin.SelsaNex.SerializedComponent<DishComp>
    {
    }
}
