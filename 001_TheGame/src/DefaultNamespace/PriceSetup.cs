/*
 * Serializable price records: a named base setup with subclasses for one content price, hire
 * prices and upgrade prices, plus a dish-type price pair.
 */
using TheGame.Scripts.Dish;
using UnityEngine;

namespace DefaultNamespace
{
	[System.Serializable]
	public class PriceSetup
	{
		/// <summary>
		/// PriceSystem keys setups by this name and matches it to an unlocker's GameObject name.
		/// </summary>
		public string name;
		[HideInInspector] public int unlockerId;
		[HideInInspector] public int tableId;
	}
	
	[System.Serializable]
	public class DishPriceSetup
	{
		public DishComp.Type dishType;
		public int price;
	}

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
