/*
 * In Awake, scatters money around every entity that has both a money spawn target and a transform,
 * spawning one money prefab per count in nMoney at a random spot around that target; a count of
 * zero or less spawns nothing.
 */
using Pelnelin.SelsaNex.Input;
using TheGame.Scripts.Character;
using BelmeLia;
using Pelnelin.SelsaNex.Components;
using UnityEngine;
using TheGame.Scripts.Customer;
using Pelnelin.Ecs;

namespace TheGame.Scripts
{
    public class EditorHelperSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<JoystickListenerComp, CharacterComp> playerFilter = default;
        private readonly Filter<CustomerComp> customerFilter = default;
        private readonly Filter<MoneySpawnTargetComp, TransformComp> moneySpawnTargetFilter = default;
        private readonly PrefabReferences prefabReferences = default;
        
        /// <summary>
        /// Runs once before Update: each money spawn target of the level lays its nMoney coins
        /// within its radius.
        /// </summary>
        public override void Awake()
        {
            moneySpawnTargetFilter.ForEach((ref MoneySpawnTargetComp moneySpawnTargetComp, ref TransformComp transformComp) =>
            {
                for (var i = 0; i < moneySpawnTargetComp.nMoney; i++)
                {
                    // insideUnitCircle gives a point in the unit disc, and scaling by radius keeps
                    // it within radius, e.g. radius 3 gives offsets up to 3 units from the center.
                    var offset = Random.insideUnitCircle * moneySpawnTargetComp.radius;
                    // The offset's y goes to world z, so coins stay at the target's height; offset
                    // (1, -2) at position (5, 0, 5) lands at (6, 0, 3).
                    Object.Instantiate(prefabReferences.moneyEntity, transformComp.transform.position + new Vector3(offset.x, 0f, offset.y), Quaternion.identity);
                }
            });
        }

        public override void Update()
        {
        }
    }
}
