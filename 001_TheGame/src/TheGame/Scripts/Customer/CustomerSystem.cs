using System.Collections;
using System.Collections.Generic;
using Pelnelin.Ecs;
using TheGame.Scripts.Callback;
using TheGame.Scripts.Dish;
using TheGame.Scripts.Extensions;
using TheGame.Scripts.Interaction;
using TheGame.Scripts.UI;
using Pelnelin.SelsaNex;
using BelmeLia;
using BelmeLia.Character;
using TheGame.Scripts.Currency;
using TheGame.Scripts.TestMode;
using UnityEngine;

namespace TheGame.Scripts.Customer
{
    /// <summary>
    /// Runs customer setup and the exchange of dishes for money.
    /// </summary>
    public class CustomerSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<CustomerComp> customerInitFilter;
        private readonly Filter<CustomerComp, InteractionComp> customerInteractionFilter;
        private readonly Filter<CustomerComp, SpawnMoneyComp> spawnMoneyFilter;
        private readonly PrefabReferences prefabReferences;

        /// <summary>
        /// Each duration is in seconds, and each is half a second.
        /// </summary>
        private const float UpDuration = 0.5f;
        private const float DownDuration = 0.5f;

        /// <summary>
        /// Price paid for each dish type; a dish type with no entry has no price in this map.
        /// </summary>
        private readonly Dictionary<DishComp.Type, int> dishPriceMap;
        
        private readonly LevelSettings levelSettings;
        private readonly TestStats testStats;
        
        public override void Start()
        {

        }

        /// <summary>
        /// Static; it changes only the component passed by ref.
        /// </summary>
        static void UpdateCharacter(ref CustomerComp customerComp)
        {

        }

        public override void Update()
        {
        }

        /// <summary>
        /// Coroutine covering both players and helpers, told apart by isPlayer.
        /// </summary>
        IEnumerator ServeAndEat(Entity characterEntity, Entity customerEntity, Entity dishEntity, bool isPlayer)
        {
            return null;
        }
        
     
        //Event Callback Handlers ------------------------
        
        void OnInteract(Entity entity, ref CustomerComp customerComp,
            ref InteractionComp interactionComp)
        {

        }
        
        /// <summary>
        /// Handles customers that carry a SpawnMoneyComp, through spawnMoneyFilter.
        /// </summary>
        void OnDeserve(Entity entity, ref CustomerComp customerComp, ref SpawnMoneyComp spawnMoneyComp)
        {
            
        }
    }
}
