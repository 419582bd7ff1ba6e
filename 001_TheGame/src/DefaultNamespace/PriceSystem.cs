using Pelnelin.Ecs;
using BelmeLia;
using DefaultNamespace;
using UnityEngine;
using System.Collections.Generic;
using TheGame.Scripts.Restaurant.Hire;
using TheGame.Unlock;

namespace DefaultNamespace
{
    public class PriceSystem : Pelnelin.Ecs.System
    {
        /// <summary>
        /// Indexer lookup with a key not present throws KeyNotFoundException.
        /// </summary>
        Dictionary<string, PriceSetup> priceMap;

        readonly LevelSettings levelSettings;

        public override void PreAwake()
        {
        }

        /// <summary>
        /// Takes IList so both arrays and List&lt;T&gt; can be passed.
        /// </summary>
        public void UpdatePrices(IList<UnlockerSerialized> unlockers)
        {
        }
    }
}
