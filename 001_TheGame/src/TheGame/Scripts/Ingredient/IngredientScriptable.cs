/*
 * Asset tying an ingredient kind to two sprites, a plain icon and a ticked icon, creatable from
 * the Scriptables menu.
 */
using UnityEngine;

namespace TheGame.Scripts.Ingredient
{
    [CreateAssetMenu(fileName = "Ingredient Scriptable", menuName = "Scriptables/IngredientScriptable", order = 0)]
    public class IngredientScriptable: ScriptableObject
    {
        public IngredientComp.Type type;
        public Sprite icon;
        public Sprite iconTicked;
    }
}
