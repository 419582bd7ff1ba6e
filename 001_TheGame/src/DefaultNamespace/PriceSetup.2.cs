using System;
using DefaultNamespace;
using TheGame.Scripts.Dish;
using UnityEngine;

namespace DefaultNamespace
{
	[System.Serializable]
	public class PriceSetup
	{
		public string name;
		/// <summary>
		/// Hidden in the inspector but still serialized, so values set from code persist.
		/// </summary>
		[HideInInspector] public int unlockerId;
		[HideInInspector] public int tableId;
	}
	
	[System.Serializable]
	public class DishPriceSetup
	{
		public DishComp.Type dishType;
		public int price;
	}
}
