using System.Collections.Generic;
using System.Collections;
using Pelnelin.SelsaNex.Components;
using Pelnelin.SelsaNex.Shop;
using Pelnelin.Ecs;
using Pelnelin.Localization;
using Pelnelin.Tween;
using Pelnelin.Tween.ValueGetterSetter._Int;
using ZenreLin;
using ZenreLin.Save;
using ZenreLin.Service.Saving;
using ZenreLin.Utils;
using TheGame.Scripts.Character;
using TheGame.Scripts.Services.Ads;
using TheGame.Scripts.Stack;
using TheGame.Scripts.TestMode;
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

        /// <summary>
        /// Unlockers are keyed by their transform name. If two share a name, the one iterated last
        /// wins.
        /// </summary>
        private void UpdateUnlockerMap()
        {
            unlockerMap.Clear();

            unlockerFilter.Iterate(delegate(Entity entity, ref UnlockerComp unlockerComp)
            {
                unlockerMap[entity.Get<TransformComp>().transform.name] = entity;
            });
        }

        public override void Start()
        {
            StartCoroutine(Load());
        }

        /// <summary>
        /// Waits for the saved container, then replays the unlocks in order. A saved key with no
        /// matching unlocker name makes the map lookup throw.
        /// </summary>
        private IEnumerator Load()
        {
            UpdateUnlockerMap();

            var unlocks = SaveUtils.GetIntContainer("UnlockMemo");

            yield return unlocks;
        
            var container = unlocks.getValue;
            var unlockedEvents = new List<UnlockedEvent>();
        
            foreach (var content in container)
            {
                var unlockedEvent = new UnlockedEvent()
                {
                    unlockerEntity = unlockerMap[content.Key],
                    unlockerIndex = content.Value
                };
                unlockedEvents.Add(unlockedEvent);
            }
            
            // Sorting by range start lets the shared unlockerIndexer in ApplyCommands move only
            // forward.
            unlockedEvents.Sort(delegate(UnlockedEvent u1, UnlockedEvent u2)
            {
                int sortValue = u1.unlockerEntity.Get<UnlockerComp>().unlockRange.start.CompareTo(u2.unlockerEntity.Get<UnlockerComp>().unlockRange.start);
                return sortValue;
            });

            foreach (var unlockedEvent in unlockedEvents)
            {
                unlockCommands.Add(new UnlockCommand()
                {
                    unlockEvent = unlockedEvent
                });
            }

            ApplyCommands();
        }

        /// <summary>
        /// unlockerIndexer walks the filter's entities by position. This assumes that entity order
        /// matches the positions in the unlock ranges.
        /// </summary>
        private void ApplyCommands()
        {
            var unlockerIndexer = 0;

            foreach(var command in unlockCommands)
            {
                ref var unlockerComp = ref command.unlockEvent.unlockerEntity.Get<UnlockerComp>();
                unlockerComp.unlockerState = command.unlockEvent.unlockerIndex;
                
                var start = unlockerComp.unlockRange.start;
                var end = unlockerComp.unlockRange.end;

                // we should at least unlock it one times.
                // but if the unlock command is late for itself,
                // we should do more than that, to avoid input blocking. 
                for (var i = 0; i == 0 || unlockerIndexer < start; i++)
                {
                    ref var currentUnlockerComp = ref unlockerFilter.worker.entities[unlockerIndexer].Get<UnlockerComp>();
                    currentUnlockerComp.Unlock(frame);
                    unlockerIndexer++;
                }
                
                // These targetUnlock entities are stepped over without being unlocked. For
                // example, with start 4 and targetUnlock 2, the range start becomes 6 and the
                // indexer skips two entries.
                var middleCounter = unlockerComp.unlockTrigger.targetUnlock;
                
                // Advance the unlocker range start to stay in sync with the state that unlockers should hold.
                unlockerComp.unlockRange.start += middleCounter;
                
                unlockerIndexer += middleCounter;

                // this must come straight after middleCounter, if we dequeue trigger status while we are in middle unlockers, it may be mistake.
                foreach (var entity in unlockerComp.unlockTrigger.targetUnlockedEntities)
                {
                    ref var triggerComp = ref entity.Get<TargetUnlockerTriggerComp>();
                    ++triggerComp.triggerStack;
                }

                // Uses the start captured before the advance above, so it unlocks end minus start
                // entities silently.
                for (var i = start; i < end; ++i)
                {
                    ref var currentUnlockerComp = ref unlockerFilter.worker.entities[unlockerIndexer].Get<UnlockerComp>();
                    currentUnlockerComp.Unlock(frame, true);
                    unlockerIndexer++;
                }

                var stackComp = command.unlockEvent.unlockerEntity.Get<StackComp>();
                // Harvesting is rescheduled only for units restored as Business that still have
                // iterations left.
                if (unlockerComp.unlockerState == (int)UnlockerComp.UnlockType.Business && stackComp.remainStackIterationPerWait > 0)
                    StackUpgradeSystem.Instance.ScheduleNextHarvestCoroutine(command.unlockEvent.unlockerEntity);
            }

            // The event is raised before every unlocker refreshes, so each refresh sees the fully
            // replayed state.
            ZenreLinEntry.Raise(new UnlockEvent(), EventRaiseTime.BeforeFrame);
            for (var i = 0; i < unlockerFilter.worker.Length; i++)
            {
                unlockerFilter.worker.entities[i].Get<UnlockerComp>()
                    .RefreshUnlock(ZenreLinEntry.Instance.EcsContext);
            }
        }

        public override void Update()
        {
        }
    }
}
