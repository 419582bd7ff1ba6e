/*
 * Tags an ingredient entity with one of five ingredient kinds, and IngredientSerialized lets the
 * kind be set in the inspector.
 */
using Pelnelin.Ecs;

namespace TheGame.Scripts.Ingredient
{
    [System.Serializable]
    public struct IngredientComp : IComponent
    {
        public Type type;

        /// <summary>
        /// Unity saves these values as integers, so reordering or inserting members changes
        /// ingredients that are already authored.
        /// </summary>
        public enum Type
        {
            Tomato,
            Eggplant,
            Zucchini,
            Potato,
            Lemon
        }
    }

    public class IngredientSerialized : Pelnelin.SelsaNex.SerializedComponent<IngredientComp>
    {
    }
}
