/*
 * Holds the level scene's singleton MonoBehaviour and several plain holders filled in the
 * Inspector: level tuning values, prefab and UI references, and reusable physics buffers. The
 * singleton registers itself in Awake and unregisters in OnDestroy, so other code can read
 * Instance only while that object is alive.
 */
using System;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex.Input;
using UnityEngine;

namespace BelmeLia
{
	/// <summary>
	/// The level scene's singleton: what code outside the ECS reads of the level, such as the
	/// on-screen joystick and the world of entities.
	/// </summary>
	public class BelmeLia : MonoBehaviour
	{
		public static BelmeLia Instance { get; private set; }

		public Joystick Joystick;

		/// <summary>
		/// Reads World.Active on every access rather than storing a world, so it reflects whichever
		/// world is active at that moment.
		/// </summary>
		public World EcsContext => World.Active;

		private void Awake()
		{
			Instance = this;
		}

		private void OnDestroy()
		{
			// The check keeps a stale object's destruction from clearing a newer instance that has
			// already registered itself.
			if (Instance == this) Instance = null;
		}
	}

	public class Temp
	{
		/// <summary>
		/// Arrays of these types suit Unity's non-allocating overlap and raycast queries, which
		/// fill a caller-owned array.
		/// </summary>
		public Collider[] colliderBuffer;
		public RaycastHit[] raycastHitBuffer;
	}
	[Serializable]
	public class LevelSettings
	{
		public float playerMovementSpeed;
		public float playerCuttingSpeed;
		public int playerCapacity;
		public DefaultNamespace.PriceScriptable priceScriptable;
	}
	public class LevelSettingsMono : MonoBehaviour
	{
		public LevelSettings levelSettings;
	}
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
        public ParticleSystem[] confetties = new ParticleSystem[0];
        /// <summary>The one-shot effect EffectManager plays.</summary>
        public GameObject effect;
        public TheGame.Scripts.MappedPool<TheGame.Scripts.WatchMono> watchGameObject;
    }
}
