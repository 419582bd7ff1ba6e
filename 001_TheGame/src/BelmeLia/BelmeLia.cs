using System;
using UnityEngine;

namespace BelmeLia
{
	public class Temp
	{
		public Collider[] colliderBuffer;
		public RaycastHit[] raycastHitBuffer;
	}
	/// <summary>
	/// Serializable so the settings are saved and edited inline wherever a LevelSettings field
	/// appears.
	/// </summary>
	[Serializable]
	public class LevelSettings
	{
		public float playerMovementSpeed;
		public float playerCuttingSpeed;
		public int playerCapacity;
		public DefaultNamespace.PriceScriptable priceScriptable;
	}
	/// <summary>
	/// Lets a scene object hold one LevelSettings instance in the inspector.
	/// </summary>
	public class LevelSettingsMono : MonoBehaviour
	{
		public LevelSettings levelSettings;
	}
    /// <summary>
    /// Scene-assigned prefab and object references; any field left empty stays null.
    /// </summary>
    public class PrefabReferences : MonoBehaviour
    {
        public GameObject levelCompletePopup;
        public GameObject levelFailedPopup;
        public GameObject startUI;
        public GameObject moneyEntity;
        public GameObject moneyEntityNonInteractive;
        public GameObject tutorialArrowPrefab;
        public GameObject maxedMessage;
        public GameObject noMoneyMessage;
        public GameObject wrongInteractionMessage;
        public GameObject rightInteractionMessage;


        public GameObject[] upgradeEffects;
        public TheGame.Scripts.MappedPool<TheGame.Scripts.WatchMono> watchGameObject;
    }
}
