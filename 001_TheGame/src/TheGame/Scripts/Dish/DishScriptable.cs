/*
 * Asset describing a dish: its icon, its kind, its price and the ingredient assets it needs.
 * Instances are created from the Scriptables/DishScriptable menu.
 */
using Pelnelin.Ecs;
using TheGame.Scripts.Ingredient;
using UnityEngine;

namespace TheGame.Scripts.Dish
{  
    [CreateAssetMenu(fileName = "Dish Scriptable", menuName = "Scriptables/DishScriptable", order = 0)]
    public class DishScriptable: ScriptableObject
    {
        public Sprite icon;
        public DishComp.Type type;
        public int price;
        public IngredientScriptable[] ingredients;
    }
}
