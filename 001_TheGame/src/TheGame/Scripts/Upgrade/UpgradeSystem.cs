using Pelnelin.SelsaNex.Input;
using BelmeLia;
using Pelnelin.Ecs.PelnelinIntegration;
using ZenreLin;
using Plugins.Scripts;
using TheGame.Scripts.AI;
using TheGame.Scripts.Character;
using TheGame.Scripts.CarrySystem;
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

        /// <summary>
        /// Runs before Awake.
        /// </summary>
        public override void PreAwake()
        {
        }

        public override void Awake()
        {
        }

        /// <summary>
        /// Updates the helper's level and price stored in the component passed by reference.
        /// </summary>
        private void UpdateLevelAndPrice( Pelnelin.Ecs.Entity entity, ref HelperUpgradeComp helperUpgradeComp )
        {
        }

        public override void Update()
        {
        }
    }
}
