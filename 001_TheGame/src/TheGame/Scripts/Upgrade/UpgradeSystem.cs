using Pelnelin.SelsaNex.Input;
using BelmeLia;
using System.Collections.Generic;
using DefaultNamespace;
using Pelnelin.SelsaNex.Components;
using ZenreLin;
using TheGame.Scripts.AI;
using TheGame.Scripts.Character;
using TheGame.Scripts.CarrySystem;
using TheGame.Scripts.Interaction;
using TheGame.Scripts.Message;
using UnityEngine;
using Pelnelin.Ecs;

namespace TheGame.Scripts.Upgrade
{
    public class UpgradeSystem : Pelnelin.Ecs.System
    {
        /// <summary>
        /// The player is the character that carries and takes joystick input.
        /// </summary>
        private readonly Filter<CharacterComp, CarryComp, JoystickListenerComp> playerFilter = default;
        private readonly Filter<HelperUpgradeComp> helperUpgradeFilter = default;
        /// <summary>
        /// Same component as helperUpgradeFilter, kept apart for first-time setup of helper
        /// upgrades.
        /// </summary>
        private readonly Filter<HelperUpgradeComp> helperUpgradeInitFilter = default;
        private readonly Filter<UpgradeComp> playerUpgradeFilter = default;
        /// <summary>
        /// Pooled lists avoid allocating a new list of upgrades every frame.
        /// </summary>
        private readonly ListPool<Upgrade> upgradeListPool = default;

        private readonly LevelSettings levelSettings = default;
        private readonly PrefabReferences prefabReferences = default;

        /// <summary>Who bought already this visit, so one stay buys one level.</summary>
        private readonly HashSet<(Pelnelin.Ecs.Entity, Pelnelin.Ecs.Entity)> visits = new HashSet<(Pelnelin.Ecs.Entity, Pelnelin.Ecs.Entity)>();
        private const float EffectSeconds = 2f;

        /// <summary>
        /// Runs before Awake.
        /// </summary>
        public override void PreAwake()
        {
            // The player starts with no upgrades: the level settings are its base.
            playerFilter.ForEach((Pelnelin.Ecs.Entity entity, ref CharacterComp characterComp, ref CarryComp carryComp, ref JoystickListenerComp joystickListenerComp) =>
            {
                if (!entity.HasComponent<UpgradeComp>())
                    entity.AddComponent(new UpgradeComp { upgrades = new List<Upgrade>() });
            });
        }

        /// <summary>A station with no setup of its own sells the level price table's setup of its name.</summary>
        public override void Awake()
        {
            World.GetSystem(out PriceSystem priceSystem);
            helperUpgradeInitFilter.ForEach((Pelnelin.Ecs.Entity entity, ref HelperUpgradeComp helperUpgradeComp) =>
            {
                if (helperUpgradeComp.upgradeSetup?.upgrades == null)
                    helperUpgradeComp.upgradeSetup = priceSystem.GetSetup<UpgradePriceSetup>(helperUpgradeComp.upgradeName);
                UpdateLevelAndPrice(entity, ref helperUpgradeComp);
            });
        }

        /// <summary>The players who came to the station since they were last served there: each is served once a visit.</summary>
        public static List<Pelnelin.Ecs.Entity> NewVisitors(HashSet<(Pelnelin.Ecs.Entity, Pelnelin.Ecs.Entity)> visits, Pelnelin.Ecs.Entity station)
        {
            var interacting = station.GetComponent<InteractionComp>().interactingCharacters;
            visits.RemoveWhere(visit => visit.Item1 == station && !interacting.Contains(visit.Item2));
            return interacting.FindAll(character => character.HasComponent<JoystickListenerComp>() && visits.Add((station, character)));
        }

        /// <summary>Pays the price when the money is there; otherwise the buyer is told there is not enough.</summary>
        public static bool TryPay(int price, Transform buyer, PrefabReferences prefabReferences)
        {
            if (TheGame.Scripts.LevelSaveData.Money < price)
            {
                MessageSystem.Show(prefabReferences.noMoneyMessage, buyer);
                return false;
            }
            TheGame.Scripts.LevelSaveData.Money -= price;
            return true;
        }

        /// <summary>The target keeps the better upgrade of each kind, and has it.</summary>
        public void Give(Pelnelin.Ecs.Entity target, Upgrade upgrade)
        {
            if (!target.HasComponent<UpgradeComp>())
                target.AddComponent(new UpgradeComp { upgrades = new List<Upgrade>() });
            var upgrades = target.GetComponent<UpgradeComp>().upgrades;
            var idx = upgrades.FindIndex(kept => Upgrade.GetIdx(kept) == Upgrade.GetIdx(upgrade));
            if (idx < 0)
                upgrades.Add(upgrade);
            else if (upgrade.IsBetterThan(upgrades[idx]))
                upgrades[idx] = upgrade;
            upgrades[idx < 0 ? upgrades.Count - 1 : idx].Apply(target);
            var effects = prefabReferences.upgradeEffects;
            var effectIdx = Upgrade.GetIdx(upgrade);
            if (effects != null && effectIdx >= 0 && effectIdx < effects.Length && effects[effectIdx] != null)
                Object.Destroy(Object.Instantiate(effects[effectIdx], target.GetComponent<TransformComp>().transform.position, Quaternion.identity), EffectSeconds);
        }

        /// <summary>
        /// Updates the helper's level and price stored in the component passed by reference.
        /// </summary>
        private void UpdateLevelAndPrice( Pelnelin.Ecs.Entity entity, ref HelperUpgradeComp helperUpgradeComp )
        {
            var count = helperUpgradeComp.upgradeSetup?.upgrades?.Length ?? 0;
            helperUpgradeComp.level = Mathf.Min(helperUpgradeComp.level, count);
            if (helperUpgradeComp.upgradeLevelText != null)
                helperUpgradeComp.upgradeLevelText.text = helperUpgradeComp.level >= count
                    ? TheGame.Scripts.Localization.LocalizationManager.GetText("maxed")
                    : $"{helperUpgradeComp.upgradeSetup.upgrades[helperUpgradeComp.level].price}";
        }

        /// <summary>
        /// The player coming to a station buys its next level when the money is there: the price
        /// goes, the target gets the upgrade, the next level's price shows; at the last level the
        /// station is maxed.
        /// </summary>
        public override void Update()
        {
            helperUpgradeFilter.ForEach((Pelnelin.Ecs.Entity entity, ref HelperUpgradeComp helperUpgradeComp) =>
            {
                if (!entity.HasComponent<InteractionComp>() || helperUpgradeComp.upgradeSetup?.upgrades == null)
                    return;
                foreach (var characterEntity in NewVisitors(visits, entity))
                {
                    var buyer = characterEntity.GetComponent<TransformComp>().transform;
                    var upgrades = helperUpgradeComp.upgradeSetup.upgrades;
                    if (helperUpgradeComp.level >= upgrades.Length)
                    {
                        MessageSystem.Show(prefabReferences.maxedMessage, buyer);
                        continue;
                    }
                    if (!TryPay(upgrades[helperUpgradeComp.level].price, buyer, prefabReferences))
                        continue;
                    Give(World.Exists(helperUpgradeComp.upgradeTargetEntity) ? helperUpgradeComp.upgradeTargetEntity : characterEntity,
                        upgrades[helperUpgradeComp.level].upgrade);
                    helperUpgradeComp.level++;
                    UpdateLevelAndPrice(entity, ref helperUpgradeComp);
                }
            });
        }
    }
}
