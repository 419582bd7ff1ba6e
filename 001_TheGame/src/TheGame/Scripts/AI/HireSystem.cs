using Pelnelin.Ecs;
using TheGame.Scripts.Animation;
using TheGame.Scripts.General;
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

        private int spawnCounter;

        /// <summary>
        /// Creates one worker wired to this hire center. PointIndex comes from a counter shared by
        /// every center this system handles, so indices keep rising across centers and are never
        /// reused.
        /// </summary>
        private void SpawnNewCharacter(ref HireCenterComp hireCenterComp)
        {
            var entity = GlobalWorld.NewEntity();

            var activationPos = hireCenterComp.placementIndicator.position;
            var spawnVfx = hireCenterComp.spawnVfx;

            // The position and VFX are read into locals first, so the destroy effect plays where
            // the worker spawned even if the center changes later.
            entity.OnDestroyed(_ => prefabReferences.SpawnAndPlayVfx(spawnVfx, activationPos));

            ref var hireSerialized = ref entity.Add<HiredComp>();
            ref var workerComp = ref entity.Add<WorkerComp>();
            ref var fsmMoverSerialized = ref entity.Add<FsmSerializedComp>().MODIFY;

            prefabReferences.SpawnAndPlayVfx(hireCenterComp.spawnVfx, activationPos);

            workerComp.promisedMotherBase = hireCenterComp.motherBaseField;
            workerComp.backpackSocket = hireCenterComp.backpackSocket;
            // Provide start to target information.
            fsmMoverSerialized.transitionTargetField = hireCenterComp.modelParent;
            fsmMoverSerialized.transitionNavmeshMover.speedField = hireCenterComp.forwardMovingSpeed;
            fsmMoverSerialized.transitionNavmeshMover.turnSpeedField = hireCenterComp.turningMovingSpeed;
            fsmMoverSerialized.transitionNavmeshMover.activationTimeField = hireCenterComp.movingTime;
            // Post-increment: the first worker gets 0, the next 1, and so on.
            workerComp.PointIndex = spawnCounter++;
            // Provide Attributes
            entity.Add(new Upgrade.BaseUpgradeComp
            {
                storageCapacity = (uint)hireCenterComp.resourceInformations[GameResourceType.Coin].capacity,
                collector = GameResource.CollectorState.SelfCollector
            });
        }

        public override void Update()
        {
            hireFilter.For((Entity entity, ref HireCenterComp hireCenterComp) =>
            {
                // Each hire center spawns exactly one worker on the frame it starts.
                if (entity.Started())
                {
                    SpawnNewCharacter(ref hireCenterComp);
                }
            });
            upgradeHireCenterFilter.For((Entity entity, ref HireCenterComp hireCenterComp, ref UpgradeComp upgradeComp) =>
            {
                if (entity.Started())
                {
                    // On the first frame the upgrade counter is reset to 0 before the comparison
                    // below.
                    hireCenterComp.spawnUpgradeCounter = 0;
                }
                if (hireCenterComp.spawnUpgradeCounter == hireCenterComp.lastCheckedCountForUpgrade)
                {
                    return;
                }
                // Spawns only the gap since the last check. For example, going from 2 to 5 spawns
                // 3 workers. If the counter ever drops, nothing spawns and the baseline simply
                // moves down.
                for (int i = 0; i < hireCenterComp.spawnUpgradeCounter - hireCenterComp.lastCheckedCountForUpgrade; i++)
                {
                    SpawnNewCharacter(ref hireCenterComp);
                }
                hireCenterComp.lastCheckedCountForUpgrade = hireCenterComp.spawnUpgradeCounter;
            });
        }
    }
}
