using Pelnelin.SelsaNex.Components;
using Pelnelin.Ecs;
using BelmeLia;
using System;
using System.Collections.Generic;
using System.Linq;
using TheGame.Scripts;
using TheGame.Scripts.Interaction;
using TheGame.Scripts.TestMode;
using TheGame.Timer;
using UnityEngine;

namespace TheGame.Unlock
{
    /// <summary>
    /// Drives unlocking: panel interaction, payment and rewarded-ad flows, flying coin animation,
    /// and marking unlockers for refresh.
    /// </summary>
    public class UnlockSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<UnlockerComp, InteractionComp> unlockerInteractionFilter;
        private readonly Filter<UnlockerComp, HasRequesterComp> requesterInAreaFilter;
        private readonly Filter<UnlockerComp, TransformComp> unlockerFilter;
        private readonly Filter<SendMoneyComp> sendMoneyFilter;
        private readonly Filter<UnlockerComp, WatchRewardedComp> watchRewardedFilter;
        private readonly Filter<MoneyMovementComp, TransformComp> moneyMovementFilter;

        private readonly PrefabReferences prefabReference;
        private readonly TestStats testStats;

        public override void Update()
        {
            // Coins are moved before new payments are handled, so a SendMoneyComp added this frame
            // first animates on the next update.
            sendMoneyFilter.Iterate(SendMoney);

            unlockerInteractionFilter.Iterate(UnlockerInteraction);
            unlockerFilter.Iterate(UpdateUnlocker);

            watchRewardedFilter.Iterate(WatchRewarded);
            moneyMovementFilter.Iterate(MoneyMovement);
        }

        private void RequesterInArea(Entity unlockerEntity, ref UnlockerComp unlockerComp, ref HasRequesterComp hasRequesterComp)
        {
            // Replaces the whole component, so every field other than requesterInArea goes back to
            // its default.
            unlockerEntity.UpdateComponent(new UnlockerComp { requesterInArea = hasRequesterComp.inArea });
        }

        private void UnlockerInteraction(Entity entity, ref UnlockerComp unlockerComp, ref InteractionComp interactionComp)
        {
            Debug.Log(entity.name);

            // Nothing happens, including panel updates and click handling, unless a requester is
            // in the area.
            if (unlockerComp.requesterInArea == false)
            {
                return;
            }

            // The panel is only shown or hidden when the view state changes, not every frame.
            if (interactionComp.viewInteractionChange == true)
            {
                if (interactionComp.viewInteraction == true && interactionComp.hasItemInRange == true)
                {
                    prefabReference.moneyRewardedPanelMono.Show(true);
                }
                else
                {
                    prefabReference.moneyRewardedPanelMono.Show(false);
                }
            }

            // Reads the click flag set by the button; it is cleared here so one click starts only
            // one ad request.
            bool rewarded = prefabReference.moneyRewardedPanelMono.rewardedClicked;
            if (rewarded == true)
            {
                prefabReference.moneyRewardedPanelMono.Show(false);
                prefabReference.moneyRewardedPanelMono.rewardedClicked = false;

                var watchRewardedComp = new WatchRewardedComp()
                {
                    callback = (watched) =>
                    {
                        // The unlock starts only if the ad was watched to the end; otherwise
                        // nothing changes.
                        if (watched == true)
                        {
                            // The price is set to 0 so the rewarded unlock takes no money.
                            entity.UpdateComponent(new UpdateUnlockPriceComp() { newPrice = 0 });
                            entity.AddComponent(new SendMoneyComp()
                            {
                                endPos = prefabReference.money2.transform.position + prefabReference.money2.localPosition,
                                startPos = Vector3.zero,
                                collect = true,
                                moneyCollectedCallback = () =>
                                {
                                    entity.UpdateComponent(CollectMoneyComp.New());
                                    prefabReference.money2SpriteMask.gameObject.SetActive(false);
                                    prefabReference.money2Sprite.gameObject.SetActive(true);

                                    // UnlockInitiateComp is added only after the coins have
                                    // landed, so the unlock follows the animation.
                                    entity.UpdateComponent<UnlockInitiateComp>();
                                },
                            });
                            EffectManager.Play(entity.Get<Pelnelin.SelsaNex.Components.TransformComp>().Transform.position);
                        }
                    }
                };
                entity.AddComponent(watchRewardedComp);
            }

            bool paid = prefabReference.moneyRewardedPanelMono.payClicked;
            if (paid == true)
            {
                EffectManager.Play(prefabReference.moneyRewardedPanelMono.priceText.transform.position);
                // The flag is cleared before the payment is sent so a single click pays only once.
                prefabReference.moneyRewardedPanelMono.payClicked = false;
                prefabReference.moneyRewardedPanelMono.Show(false);

                entity.AddComponent(new SendMoneyComp()
                {
                    endPos = prefabReference.money2.transform.position + prefabReference.money2.localPosition,
                    startPos = prefabReference.moneyRewardedPanelMono.priceText.transform.position,
                    collect = true,
                    moneyCollectedCallback = () =>
                    {
                        entity.UpdateComponent(CollectMoneyComp.New());
                        prefabReference.money2SpriteMask.gameObject.SetActive(false);
                        prefabReference.money2Sprite.gameObject.SetActive(true);

                        entity.UpdateComponent<UnlockInitiateComp>();

                        EffectManager.Play(prefabReference.moneyRewardedPanelMono.priceText.transform.position);
                    },
                });
            }

            // In test mode a TestUnlockComp singleton is set every time this runs.
            if (testStats.unlock)
            {
                World.SetSingleton(new TestUnlockComp());
            }

            if (interactionComp.playerInInteractionRadius == true && interactionComp.hasEnoughMoney == true && interactionComp.hasItemInRange == true)
            {
                // Test mode unlocks at once with one payment and instant commands, skipping the
                // staged payments.
                if (testStats.unlock == true)
                {
                    prefabReference.moneyRewardedPanelMono.Show(false);
                    
                    entity.AddComponent(new SendMoneyComp()
                    {
                        endPos = prefabReference.money2.transform.position + prefabReference.money2.localPosition,
                        startPos = prefabReference.moneyRewardedPanelMono.priceText.transform.position,
                        collect = true,
                        instantCommands = true,
                        moneyCollectedCallback = () =>
                        {
                            entity.UpdateComponent(CollectMoneyComp.New());
                            prefabReference.money2SpriteMask.gameObject.SetActive(false);
                            prefabReference.money2Sprite.gameObject.SetActive(true);

                            entity.UpdateComponent<UnlockInitiateComp>();
                        },
                    });
                    
                    EffectManager.Play(prefabReference.moneyRewardedPanelMono.priceText.transform.position);
                }
                else
                {
                    // Each payment takes at most a fifth of the initial price; for example an
                    // initial price of 100 pays 20 per step.
                    int maxPaymentPerTime = unlockerComp.initialPrice / 5;

                    // Clamped at zero so the last step pays only what remains: 15 left with 20 per
                    // step pays 15.
                    int newPrice = Mathf.Max(0, unlockerComp.currentPrice - maxPaymentPerTime);
                    int unlockerPaymentAmount = unlockerComp.currentPrice - newPrice;

                    var sendMoneyComp = new SendMoneyComp()
                    {
                        endPos = prefabReference.money2.transform.position + prefabReference.money2.localPosition,
                        startPos = Vector3.zero,
                        moneyCollectedCallback = () =>
                        {
                            entity.UpdateComponent(new UpdateUnlockPriceComp() { newPrice = newPrice });
                        },
                        moneyCollectedEachTimeCallback = (position) =>
                        {
                            EffectManager.Play(entity.Get<Pelnelin.SelsaNex.Components.TransformComp>().Transform.position, entity);
                        }
                    };

                    // One coin per 10 of current price, at least one: a price of 45 sends 4 coins.
                    int count = Math.Max(1, unlockerComp.currentPrice / 10);
                    sendMoneyComp.collectedMoney.Count = count;
                    float startTime = Time.fixedTime;
                    float mul = 15;
                    // An unlockerPaymentAmount of 0, from a price already at 0 or an initial price
                    // under 5, makes this a division by zero.
                    float collectWaitTime = Mathf.Min(2, unlockerComp.unlockPaymentWholeTimeDuration / unlockerPaymentAmount) * mul;
                    for (int i = 0; i < count; i++)
                    {
                        var value = new TimeMoneyPayComp(startTime, startTime + (i + 1) * collectWaitTime);
                        // Integer division drops the remainder, so 20 over 3 coins gives 6 each
                        // and 2 goes unpaid.
                        value.Amount = unlockerPaymentAmount / count;
                        sendMoneyComp.collectTaker.Add(value);
                    }

                    entity.AddComponent(sendMoneyComp);
                }
            }
        }

        /// <summary>
        /// While a rewarded ad is pending, keeps the panel shown only while the player stays in the
        /// interaction radius.
        /// </summary>
        private void WatchRewarded(Entity entity, ref UnlockerComp unlockerComp, ref WatchRewardedComp watchRewardedComp)
        {
            if (unlockerComp.unlocked == true || unlockerComp.requesterInArea == false)
            {
                return;
            }

            // Reads this entity's InteractionComp; returning false from the callback stops
            // iteration after the first match.
            EzFilter<InteractionComp> filter = new EzFilter<InteractionComp>(World).WithAnything().WhereEntity(entity);
            
            bool interacting = false;
            filter.Iterate((ref InteractionComp interactionComp) =>
            { 
                interacting = interactionComp.playerInInteractionRadius;
                return false;
            });

            prefabReference.moneyRewardedPanelMono.Show(interacting);
        }

        private void SendMoney(Entity entity, ref SendMoneyComp sendMoneyComp)
        {
            float time = Time.fixedTime;

            // The all flag is computed but never read afterward.
            bool all = true;
            foreach (var collectTaker in sendMoneyComp.collectTaker)
            {
                if (time > collectTaker.startTime)
                {
                    collectTaker.taken = true;
                }
                else
                {
                    all = false;
                }
            }

            foreach (var collectedMoney in sendMoneyComp.collectedMoney)
            {
                if (collectedMoney.taken == true)
                {
                    continue;
                }

                var pos = GameManager.mainCam.camera.WorldToScreenPoint(sendMoneyComp.startPos);
                // Control point for the curve, lifted above the start by a fifth of the canvas
                // width, at depth 25 from the camera.
                var pos2 = GameManager.mainCam.camera.ScreenToWorldPoint(new Vector3(pos.x, pos.y + prefabReference.canvasRect.sizeDelta.x * 0.2f, 25f));
                
                List<Vector3[]> lines = new List<Vector3[]>()
                {
                    new Vector3[] { Vector3.zero, sendMoneyComp.endPos - sendMoneyComp.startPos },
                    new Vector3[] { new Vector3(1f, 1f, 1f), pos2 - sendMoneyComp.startPos},
                };

                Matrix4x4 matrix = GameManager.mainCam.camera.cameraToWorldMatrix;

                var time1 = Time.fixedTime - collectedMoney.startTime;
                var time2 = 1 - (Time.fixedTime - collectedMoney.startTime);

                if (collectedMoney.moneyTransform == null)
                {
                    // On the first frame a coin is only created at the start position; it starts
                    // moving along the curve from the next frame.
                    collectedMoney.moneyTransform = GameObject.Instantiate(prefabReference.moneyX.CachedGameObject, sendMoneyComp.startPos, Quaternion.identity).transform;
                    collectedMoney.moneyTransform.parent = prefabReference.moneyX.CachedGameObject.transform.parent;
                }
                else
                {
                    // A small random offset in x and y makes the coin jitter while it flies.
                    var randomPos = UnityEngine.Random.insideUnitSphere;
                    randomPos.z = 0;

                    collectedMoney.moneyTransform.position = lineBezierROptimizedAnimationController.DetermineABezierCurvePoint(new Vector3(time1, time2, 0f), default, lines) + (randomPos);
                }

                // A coin is removed after 1.5 seconds of flight and reports each landing through
                // the per-coin callback.
                if (time1 > 1.5f)
                {
                    GameObject.Destroy(collectedMoney.moneyTransform.gameObject);
                    collectedMoney.taken = true;
                    sendMoneyComp.moneyCollectedEachTimeCallback(sendMoneyComp.startPos);
                    continue;
                }

                all = false;
            }
        }

        private void MoneyMovement(Entity entity, ref MoneyMovementComp moneyMovementComp, ref TransformComp transformComp)
        {
            Transform can = prefabReference.canvasRect;
            Vector3 pos = can.position;
            // Rests 350 units below the canvas position, scaled by the second test transform's y
            // scale.
            pos.y -= (350f * prefabReference.testTransform2.localScale.y);
            if (moneyMovementComp.paying == true)
            {
                // While paying, the target is moved 150 units sideways, with sign picking left or
                // right.
                pos += 150 * prefabReference.canvasRect.localScale.y * moneyMovementComp.sign * can.TransformDirection(Vector3.right);
            }
            // Moves 10 times the fixed timestep toward the target each update, easing in rather
            // than snapping.
            transformComp.Transform.position = Vector3.Lerp(transformComp.Transform.position, pos, 10f * Time.fixedDeltaTime);
        }

        private void UpdateUnlocker(Entity unlockerEntity, ref UnlockerComp unlockerComp, ref TransformComp transformComp)
        {
            if (unlockerComp.unlocked == false)
            {
                // Clearing viewInteraction and setting the change flag forces a refresh of locked
                // unlockers.
                if (unlockerComp.viewInteraction == true)
                {
                    unlockerComp.viewInteraction = false;
                    unlockerComp.viewInteractionChange = true;
                }
            }
        }
    }
}
