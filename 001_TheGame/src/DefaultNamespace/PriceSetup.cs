using UnityEngine;

namespace DefaultNamespace
{
    /// <summary>
    /// SerializeReference saves the type name, so renaming these classes or their namespace breaks
    /// saved PriceScriptable assets.
    /// </summary>
    [System.Serializable]
    public class ContentPriceSetup : PriceSetup
    {
        public int price;

        public ContentPriceSetup()
        {
        }
    }

    [System.Serializable]
    public class HireCenterPriceSetup : PriceSetup
    {
        public int[] prices;

        public HireCenterPriceSetup()
        {
        }
    }

    [System.Serializable]
    public class UpgradePriceSetup : PriceSetup
    {
        public UpgradePrice[] upgrades;

        public UpgradePriceSetup()
        {
        }
    }
}
