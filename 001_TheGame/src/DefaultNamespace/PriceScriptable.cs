/*
 * Price table asset, made from the Configs menu, holding named price setups and per-dish prices.
 */
using UnityEngine;
using TheGame.Unlock;

namespace DefaultNamespace
{
    [CreateAssetMenu(menuName = "Configs/PriceScriptable")]
    public class PriceScriptable : ScriptableObject
    {
        public string setupName;
        /// <summary>
        /// SerializeReference keeps each element's subclass, so content, hire and upgrade setups
        /// share one array.
        /// </summary>
        [SerializeReference] public PriceSetup[] priceSetups;
        public DishPriceSetup[] dishPriceSetups;

        public Color GetColor(int idx)
        {
            return default;
        }
    }
}
