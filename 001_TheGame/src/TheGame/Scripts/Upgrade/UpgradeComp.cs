/*
 * Component holding the entity's list of Upgrade entries.
 */
using System.Collections.Generic;
using Pelnelin.Ecs;
using UnityEngine;

namespace TheGame.Scripts.Upgrade
{
    public struct UpgradeComp : IComponent
    {
        public List<Upgrade> upgrades;
    }
}
