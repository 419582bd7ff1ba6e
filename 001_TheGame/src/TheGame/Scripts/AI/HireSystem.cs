using System.Collections.Generic;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;
using Pelnelin.SelsaNex.SerializedComponents;
using TheGame.Scripts.Character;
using TheGame.Scripts.Interaction;
using TheGame.Scripts.Message;
using TheGame.Scripts.Stack;
using TheGame.Scripts.Upgrade;
using UnityEngine;

namespace TheGame.Scripts.AI
{
    public class HireSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<HireCenterComp> hireCenterInitFilter;
        private readonly Filter<HireCenterComp> hireFilter;
        private readonly Filter<HireCenterComp, UpgradeComp> upgradeHireCenterFilter;

        private readonly BelmeLia.PrefabReferences prefabReferences;
        private readonly BelmeLia.LevelSettings levelSettings;

        private int spawnCounter;

        /// <summary>Who was served already this visit, so one stay hires one helper.</summary>
        private readonly HashSet<(Entity, Entity)> visits = new HashSet<(Entity, Entity)>();

        /// <summary>
        /// Creates one helper for this hire center at its spawn position, with the level's base
        /// speeds and capacity; it walks to the activation position. Names come from a counter
        /// shared by every center this system handles, so they keep rising across centers.
        /// </summary>
        private void SpawnNewCharacter(ref HireCenterComp hireCenterComp)
        {
            var helper = Object.Instantiate(hireCenterComp.helperEntityPrefab, hireCenterComp.spawnPos.position, hireCenterComp.spawnPos.rotation);
            // Post-increment: the first helper gets 0, the next 1, and so on.
            helper.name = hireCenterComp.helperEntityPrefab.name + spawnCounter++;
            var entity = helper.GetComponent<GameObjectEntity>().Entity;
            var activationPos = hireCenterComp.activatePos.position;
            TheGame.EffectManager.Play(activationPos);

            entity.GetComponent<CharacterComp>().TakeBaseStats(levelSettings);
            if (entity.HasComponent<NavAgentComp>())
                entity.GetComponent<NavAgentComp>().navMeshAgent.SetDestination(activationPos);
            hireCenterComp.hiredHelpers.Add(entity);
            hireCenterComp.helperEntity = entity;
        }

        /// <summary>A center takes its prices from the level price table's hire setup of its name, when there is one.</summary>
        public override void Awake()
        {
            World.GetSystem(out DefaultNamespace.PriceSystem priceSystem);
            hireCenterInitFilter.ForEach((Entity entity, ref HireCenterComp hireCenterComp) =>
            {
                var hireSetup = priceSystem.GetSetup<DefaultNamespace.HireCenterPriceSetup>(entity.GetComponent<TransformComp>().transform.name);
                if (hireSetup != null)
                    hireCenterComp.prices = hireSetup.prices;
            });
        }

        /// <summary>
        /// The player coming to a hire center hires its next helper for its price when the money
        /// is there; once every price is used it is maxed. The upgrades bought for a center's
        /// helpers hold for each of them.
        /// </summary>
        public override void Update()
        {
            hireFilter.ForEach((Entity entity, ref HireCenterComp hireCenterComp) =>
            {
                if (!entity.HasComponent<InteractionComp>())
                    return;
                hireCenterComp.hiredHelpers ??= new List<Entity>();
                foreach (var characterEntity in UpgradeSystem.NewVisitors(visits, entity))
                {
                    var buyer = characterEntity.GetComponent<TransformComp>().transform;
                    if (hireCenterComp.hiredHelpers.Count >= hireCenterComp.prices.Length)
                        MessageSystem.Show(prefabReferences.maxedMessage, buyer);
                    else if (UpgradeSystem.TryPay(hireCenterComp.prices[hireCenterComp.hiredHelpers.Count], buyer, prefabReferences))
                        SpawnNewCharacter(ref hireCenterComp);
                }
            });
            upgradeHireCenterFilter.ForEach((Entity entity, ref HireCenterComp hireCenterComp, ref UpgradeComp upgradeComp) =>
            {
                foreach (var helper in hireCenterComp.hiredHelpers)
                    foreach (var upgrade in upgradeComp.upgrades)
                        upgrade.Apply(helper);
            });
        }
    }
}
