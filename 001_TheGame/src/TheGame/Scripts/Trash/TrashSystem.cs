/*
 * Bins take the whole stack of any character in their interaction area. The items are tweened to
 * the bin's target and destroyed, the stack is cleared, the lid opens, and a countdown of
 * ThrowSeconds starts. When the countdown runs out, the bin's drop quantities are added to the
 * money after a further 0.5 seconds. The countdown is then parked at float.MaxValue, and a Trash
 * unlock event with the incremented CrtTrash count is sent. Each throw therefore pays out and
 * reports once.
 */
using BelmeLia;
using Pelnelin.SelsaNex.Components;
using Pelnelin.Tween;
using TheGame.Scripts.Character;
using TheGame.Scripts.Interaction;
using TheGame.Scripts.Stack;
using UnityEngine;
using static Pelnelin.Tween.Easing;
using SerializedComponents = Pelnelin.SelsaNex.SerializedComponents;
using Ecs = Pelnelin.Ecs;

namespace TheGame.Scripts.Trash
{
    public class TrashSystem : Ecs.System
    {
        private readonly Ecs.Filter<TrashComp, InteractionComp, SerializedComponents.AnimatorComp> trashFilter;

        /// <summary>How long the items take to fly into the bin and the lid to close.</summary>
        private const float ThrowSeconds = 0.5f;

        public override void Update()
        {
            trashFilter.ForEach((Ecs.Entity entity, ref TrashComp trashComp, ref InteractionComp interactionComp,
                ref SerializedComponents.AnimatorComp animatorComp) =>
            {
                // A character bringing items empties its stack into the bin: they fly to the bin's
                // target and go, and the lid opens for the throw.
                foreach (var characterEntity in interactionComp.interactingCharacters)
                {
                    // Taken by ref so that ClearStack empties the stack component the character
                    // actually holds.
                    ref var stackComp = ref characterEntity.GetComponent<CharacterComp>().stackEntity.GetComponent<StackComp>();
                    if (stackComp.stackList.Count == 0)
                        continue;
                    foreach (var item in stackComp.stackList)
                    {
                        // Removing MoveToStackComp stops an unfinished jump onto the stack from
                        // pulling the item back while it flies to the bin.
                        item.DelComponent<MoveToStackComp>();
                        // The tween destroys the entity when it arrives, and the GameObject is
                        // destroyed separately after the same delay.
                        item.Tween().MoveTo(ThrowSeconds, trashComp.targetPos.position, GetEasingFunction(EaseEnum.InQuad)).DestroyEntity().Start();
                        var itemObject = item.GetComponent<TransformComp>().transform.gameObject;
                        Object.Destroy(itemObject, ThrowSeconds);
                    }
                    // Called after the loop because ClearStack walks the same list, and it also
                    // sends the material and rate-us events.
                    stackComp.ClearStack();
                    animatorComp.animator.SetTrigger(AnimationConstants.Open_State);
                    // Restarts the countdown; several characters throwing in one frame still give
                    // a single half-second wait.
                    trashComp.animationSeconds = ThrowSeconds;
                }

                // Runs every frame even while idle. Once parked at float.MaxValue it stays far
                // above zero.
                trashComp.animationSeconds -= Time.deltaTime;

                if (trashComp.animationSeconds <= 0)
                {
                    int currentMoneyCount;
                    // Both locals start at the same value, so the later check adds the money only
                    // when the drops sum to something other than 0. For example, money 100 with
                    // drops [2,3] becomes 105.
                    var preMoneyCount = currentMoneyCount = LevelSaveData.Money;
                    StartCoroutine(DoAfterTime(0.5f, () =>
                    {
                        var moneyCountCache = 0;
                        // The drops come from the bin entity itself; without a
                        // PickupableResourceCreator the sum is 0 and nothing is added.
                        var dropQuantities = entity.HasComponent<EcsUnity.PickupableResourceCreator>()
                            ? entity.GetComponent<EcsUnity.PickupableResourceCreator>().dropQuantities
                            : new int[0];
                        foreach (var dropQuantity in dropQuantities)
                        {
                            moneyCountCache += dropQuantity;
                        }

                        if (currentMoneyCount != preMoneyCount + moneyCountCache)
                        {
                            LevelSaveData.Money += moneyCountCache;
                            currentMoneyCount = LevelSaveData.Money;
                        }
                    }));

                    // Keeps the payout branch from firing again until the next throw sets the
                    // countdown back to ThrowSeconds.
                    trashComp.animationSeconds = float.MaxValue;

                    // The counter is saved first and then read back, so a stored 2 is sent as 3.
                    PelnelinPlayerPrefs.SetInt("CrtTrash", PelnelinPlayerPrefs.GetInt("CrtTrash") + 1);
                    TheGame.Scripts.Services.AnalyticsService.SendUnlockEvent("Trash", Levels.TotalGameLevelToPelnelinLevel + 1,
                        PelnelinPlayerPrefs.GetInt("CrtTrash", 0));
                }
            });
        }
    }
}
