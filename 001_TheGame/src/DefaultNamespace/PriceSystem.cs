/*
 * Maps the level's price setups by name before the level wakes, hands them out by name and kind,
 * and prices scene unlockers that have none yet.
 */
using Pelnelin.Ecs;
using BelmeLia;
using DefaultNamespace;
using UnityEngine;
using System.Collections.Generic;
using TheGame.Unlock;

namespace DefaultNamespace
{
    public class PriceSystem : Pelnelin.Ecs.System
    {
        Dictionary<string, PriceSetup> priceMap;

        readonly LevelSettings levelSettings;

        public override void PreAwake()
        {
            // With no priceScriptable the map stays empty, so GetSetup returns null and
            // UpdatePrices adds nothing.
            priceMap = new Dictionary<string, PriceSetup>();
            // Setups sharing a name overwrite one another; the last in the array wins.
            if (levelSettings.priceScriptable != null)
                foreach (var priceSetup in levelSettings.priceScriptable.priceSetups)
                    priceMap[priceSetup.name] = priceSetup;
            // Every active UnlockerSerialized in the scene is priced here.
            UpdatePrices(Object.FindObjectsOfType<UnlockerSerialized>());
        }

        /// <summary>The level price table's setup of that name and kind; null when it has none.</summary>
        public T GetSetup<T>(string setupName) where T : PriceSetup
        {
            // The as-cast gives null on a kind mismatch, e.g. a HireCenterPriceSetup asked for as
            // ContentPriceSetup.
            return priceMap.TryGetValue(setupName, out var priceSetup) ? priceSetup as T : null;
        }

        public void UpdatePrices(IList<UnlockerSerialized> unlockers)
        {
            // An unpriced unlocker takes the content price set up under its name.
            foreach (var unlocker in unlockers)
            {
                var entity = unlocker.GetComponent<Pelnelin.SelsaNex.GameObjectEntity>().Entity;
                // Skipped when the setup is missing or not a ContentPriceSetup, the entity lacks
                // UnlockerComp, or priceSet is already true.
                if (priceMap.TryGetValue(unlocker.name, out var priceSetup) && priceSetup is ContentPriceSetup contentPriceSetup &&
                    entity.HasComponent<UnlockerComp>() && !entity.GetComponent<UnlockerComp>().priceSet)
                    entity.AddComponent(SetUnlockPriceComp.NewPrice(contentPriceSetup.price));
            }
        }
    }
}
