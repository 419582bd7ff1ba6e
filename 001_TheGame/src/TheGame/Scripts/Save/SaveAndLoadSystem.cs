using System.Collections.Generic;
using System.Collections;
using Pelnelin.Ecs;
using ZenreLin.Utils;
using BelmeLia;
using TheGame.Unlock;
using UnityEngine;

namespace TheGame.Scripts.Save
{
    public class SaveAndLoadSystem : Pelnelin.Ecs.System
    {
        private Timer autoSaveTimer;
        private readonly Filter<UnlockerComp> unlockerFilter = default;
        private readonly List<UnlockCommand> unlockCommands = new();
        private readonly Dictionary<string, Entity> unlockerMap = new();
        private UnlockSystem unlockSystem;

        /// <summary>Seconds between saves of the level's progress and the settings.</summary>
        private const float AutoSaveSeconds = 5f;

        /// <summary>
        /// Unlockers are keyed as their unlocks are saved (UnlockedEvent.Key: table and unique id).
        /// If two share a key, the one iterated last wins.
        /// </summary>
        private void UpdateUnlockerMap()
        {
            unlockerMap.Clear();

            unlockerFilter.ForEach(delegate(Entity entity, ref UnlockerComp unlockerComp)
            {
                unlockerMap[new UnlockedEvent { tableId = unlockerComp.tableId, unlockerId = unlockerComp.uniqueId }.Key] = entity;
            });
        }

        public override void Start()
        {
            World.GetSystem(out unlockSystem);
            autoSaveTimer = new Timer { interval = AutoSaveSeconds };
            StartCoroutine(Load());
        }

        /// <summary>
        /// Replays the saved unlocks in the order they were saved. A saved key with no matching
        /// unlocker in this level is skipped.
        /// </summary>
        private IEnumerator Load()
        {
            UpdateUnlockerMap();

            foreach (var unlockedEvent in LevelSaveData.GetUnlockedEvents())
            {
                if (unlockerMap.TryGetValue(unlockedEvent.Key, out var unlockerEntity))
                    unlockCommands.Add(new UnlockCommand { unlockerEntity = unlockerEntity, counter = unlockedEvent.counter, unlockedEvent = unlockedEvent });
            }

            ApplyCommands();
            yield break;
        }

        /// <summary>Each saved unlock is done again, quietly: it is not saved or reported a second time.</summary>
        private void ApplyCommands()
        {
            foreach (var command in unlockCommands)
            {
                ref var unlockerComp = ref command.unlockerEntity.GetComponent<UnlockerComp>();
                unlockerComp.occurenceCounter = command.counter - 1;
                unlockSystem.Unlock(command.unlockerEntity, ref unlockerComp, true);
            }
            unlockCommands.Clear();
        }

        /// <summary>The level's progress and the settings are saved every few seconds.</summary>
        public override void Update()
        {
            if (autoSaveTimer.Update(Time.deltaTime))
            {
                LevelSaveData.Save();
                PlayerData.Save();
            }
        }
    }
}
