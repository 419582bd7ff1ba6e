using Pelnelin.SelsaNex.Components;
using Pelnelin.Ecs;
using BelmeLia;
using TheGame.Scripts;
using TheGame.Scripts.Interaction;
using TheGame.Scripts.Save;
using TheGame.Scripts.Services;
using TheGame.Scripts.Services.Ads;
using TheGame.Scripts.TestMode;
using UnityEngine;
using ZenreLin.Utils;
using BezierMath = BelmeLia.Templates.Spline.BezierMath;

namespace TheGame.Unlock
{
    /// <summary>
    /// Drives unlocking: prices, panel interaction, payment and rewarded-ad flows, flying coin
    /// animation, and the unlock itself (content on, saved, reported).
    /// </summary>
    public class UnlockSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<UnlockerComp, InteractionComp> unlockerInteractionFilter;
        private readonly Filter<UnlockerComp, HasRequesterComp> requesterInAreaFilter;
        private readonly Filter<UnlockerComp, TransformComp> unlockerFilter;
        private readonly Filter<SendMoneyComp> sendMoneyFilter;
        private readonly Filter<UnlockerComp, WatchRewardedComp> watchRewardedFilter;
        private readonly Filter<MoneyMovementComp, TransformComp> moneyMovementFilter;
        private readonly Filter<UnlockerComp, SetUnlockPriceComp> setUnlockPriceFilter;

        private readonly PrefabReferences prefabReferences;
        private readonly TestStats testStats;

        /// <summary>Seconds one payment (one coin's flight) takes.</summary>
        private const float PaySeconds = 0.15f;
        /// <summary>Seconds a revealed table takes to fade in its tilt.</summary>
        public const float RevealSeconds = 1f;

        public override void Update()
        {
            setUnlockPriceFilter.ForEach(SetUnlockPrice);
            // Coins are moved before new payments are handled, so a SendMoneyComp added this frame
            // first lands on a later update.
            sendMoneyFilter.ForEach(SendMoney);

            requesterInAreaFilter.ForEach(RequesterInArea);
            unlockerInteractionFilter.ForEach(UnlockerInteraction);
            unlockerFilter.ForEach(UpdateUnlocker);

            watchRewardedFilter.ForEach(WatchRewarded);
            moneyMovementFilter.ForEach(MoneyMovement);
        }

        /// <summary>Unlocked once its content is set to unlock.</summary>
        private static bool Unlocked(ref UnlockerComp unlockerComp) =>
            unlockerComp.unlockableEntity.GetComponent<UnlockableContentComp>().unlock;

        /// <summary>A new price (or maxed, which takes no more) restarts what is left to pay.</summary>
        private void SetUnlockPrice(Entity entity, ref UnlockerComp unlockerComp, ref SetUnlockPriceComp setUnlockPriceComp)
        {
            unlockerComp.type = setUnlockPriceComp.unlockerType;
            unlockerComp.price = unlockerComp.nRemaining = setUnlockPriceComp.newPrice;
            unlockerComp.priceSet = !setUnlockPriceComp.maxed;
            if (setUnlockPriceComp.maxed && unlockerComp.priceText != null)
                unlockerComp.priceText.text = TheGame.Scripts.Localization.LocalizationManager.GetText("maxed");
            entity.DelComponent<SetUnlockPriceComp>();
        }

        /// <summary>Its own panel (money and rewarded choice) shows while someone is in the area.</summary>
        private void RequesterInArea(Entity unlockerEntity, ref UnlockerComp unlockerComp, ref HasRequesterComp hasRequesterComp)
        {
            var panel = unlockerComp.moneyRewardedPanelMono;
            if (panel == null || unlockerComp.type == UnlockerComp.Type.MoneyOnly || !unlockerComp.priceSet || Unlocked(ref unlockerComp))
                return;
            // The panel is only shown or hidden when the view state changes, not every frame.
            // Turned off, it is hidden: an inactive object starts no hide animation.
            if (hasRequesterComp.inArea != panel.gameObject.activeSelf)
            {
                panel.gameObject.SetActive(hasRequesterComp.inArea);
                if (hasRequesterComp.inArea)
                    panel.Show(true);
            }
        }

        private void UnlockerInteraction(Entity entity, ref UnlockerComp unlockerComp, ref InteractionComp interactionComp)
        {
            if (!unlockerComp.priceSet || Unlocked(ref unlockerComp))
                return;

            var panel = unlockerComp.moneyRewardedPanelMono;
            // Reads the click flag set by the button; it is cleared here so one click starts only
            // one ad request.
            if (panel != null && panel.rewardedClicked)
            {
                panel.rewardedClicked = false;
                panel.Show(false);
                entity.AddComponent(new WatchRewardedComp());
            }
            // Paying is what standing on it does; the pay button only closes the panel.
            if (panel != null && panel.payClicked)
            {
                panel.payClicked = false;
                panel.Show(false);
            }

            if (unlockerComp.type == UnlockerComp.Type.RewardedOnly)
                return;
            if (unlockerComp.nRemaining <= 0)
            {
                Unlock(entity, ref unlockerComp);
                return;
            }
            if (entity.HasComponent<SendMoneyComp>() || !interactionComp.interactingCharacters.Contains(PlayerEntity))
                return;

            // Each payment takes at most a fifth of the price (one at least), and no more than is
            // left or the player holds: with no money the payment stops there and resumes later.
            int amount = Mathf.Min(Mathf.Max(1, unlockerComp.price / 5), Mathf.Min(unlockerComp.nRemaining, LevelSaveData.Money));
            if (amount <= 0)
                return;
            LevelSaveData.Money -= amount;
            var start = PlayerEntity.GetComponent<TransformComp>().transform.position;
            var target = entity.GetComponent<TransformComp>().transform.position;
            entity.AddComponent(new SendMoneyComp { timer = new Timer(PaySeconds), targetPos = target, nMoney = amount, requesterEntity = PlayerEntity });
            var coin = Object.Instantiate(prefabReferences.moneyEntityNonInteractive, start, Quaternion.identity);
            coin.GetComponent<Pelnelin.SelsaNex.GameObjectEntity>().Entity.AddComponent(new MoneyMovementComp
            {
                bezierP1 = start, bezierP2 = start + Vector3.up * 2f, bezierP3 = target + Vector3.up * 2f, bezierP4 = target,
                movementTimer = new Timer(PaySeconds), unlockerEntity = entity
            });
        }

        /// <summary>
        /// A rewarded ad is asked for once; watched to the end it unlocks with no money, otherwise
        /// nothing changes.
        /// </summary>
        private void WatchRewarded(Entity entity, ref UnlockerComp unlockerComp, ref WatchRewardedComp watchRewardedComp)
        {
            switch (watchRewardedComp.state)
            {
                case WatchRewardedComp.State.Show:
                    watchRewardedComp.state = WatchRewardedComp.State.Waiting;
                    AdService.ShowRewarded(watched =>
                    {
                        if (World.Exists(entity) && entity.HasComponent<WatchRewardedComp>())
                            entity.GetComponent<WatchRewardedComp>().state = watched ? WatchRewardedComp.State.Watched : WatchRewardedComp.State.Closed;
                    }, unlockerComp.eventName);
                    break;
                case WatchRewardedComp.State.Watched:
                    unlockerComp.nRemaining = SetUnlockPriceComp.RewardedPrice;
                    EffectManager.Play(entity.GetComponent<TransformComp>().transform.position);
                    Unlock(entity, ref unlockerComp);
                    entity.DelComponent<WatchRewardedComp>();
                    break;
                case WatchRewardedComp.State.Closed:
                    entity.DelComponent<WatchRewardedComp>();
                    break;
            }
        }

        /// <summary>The coins of a payment have landed: what they paid is off the price.</summary>
        private void SendMoney(Entity entity, ref SendMoneyComp sendMoneyComp)
        {
            if (!sendMoneyComp.timer.Finished)
                return;
            ref var unlockerComp = ref entity.GetComponent<UnlockerComp>();
            unlockerComp.nRemaining -= sendMoneyComp.nMoney;
            entity.DelComponent<SendMoneyComp>();
            if (unlockerComp.nRemaining <= 0)
                Unlock(entity, ref unlockerComp);
        }

        /// <summary>A paying coin flies along its curve after its wait, and goes when it lands.</summary>
        private void MoneyMovement(Entity entity, ref MoneyMovementComp moneyMovementComp, ref TransformComp transformComp)
        {
            var t = Mathf.Clamp01((moneyMovementComp.movementTimer.Actual - moneyMovementComp.waitDuration) / moneyMovementComp.movementTimer.Duration);
            transformComp.transform.position = BezierMath.GetPoint(moneyMovementComp.bezierP1, moneyMovementComp.bezierP2,
                moneyMovementComp.bezierP3, moneyMovementComp.bezierP4, t);
            if (t < 1f)
                return;
            World.DestroyObject(transformComp.transform.gameObject);
            World.DestroyEntity(entity);
        }

        /// <summary>Shows what is left to pay and the setup of its type.</summary>
        private void UpdateUnlocker(Entity unlockerEntity, ref UnlockerComp unlockerComp, ref TransformComp transformComp)
        {
            if (!unlockerComp.priceSet)
                return;
            if (unlockerComp.priceText != null)
                unlockerComp.priceText.text = unlockerComp.nRemaining.ToString();
            if (unlockerComp.withMoneySetup != null)
                unlockerComp.withMoneySetup.SetActive(unlockerComp.type != UnlockerComp.Type.RewardedOnly);
            if (unlockerComp.withRewardedSetup != null)
                unlockerComp.withRewardedSetup.SetActive(unlockerComp.type != UnlockerComp.Type.MoneyOnly);
        }

        /// <summary>
        /// Its content unlocks (a table is revealed), the unlock is saved and reported (unless it is
        /// a saved one replayed), and the unlocker goes unless it serves again (then its price
        /// starts over).
        /// </summary>
        public void Unlock(Entity entity, ref UnlockerComp unlockerComp, bool replay = false)
        {
            var contentEntity = unlockerComp.unlockableEntity;
            contentEntity.GetComponent<UnlockableContentComp>().unlock = true;
            unlockerComp.occurenceCounter++;
            var tableUnlock = contentEntity.HasComponent<TableContentComp>();
            if (!replay)
            {
                LevelSaveData.SaveUnlockEvent(new UnlockedEvent
                {
                    tableId = unlockerComp.tableId, unlockerId = unlockerComp.uniqueId, counter = unlockerComp.occurenceCounter, tableUnlockEvent = tableUnlock
                });
                AnalyticsService.SendUnlockEvent(unlockerComp.eventName, Levels.TotalGameLevelToPelnelinLevel + 1, unlockerComp.occurenceCounter);
            }
            if (tableUnlock)
            {
                var tableContentComp = contentEntity.GetComponent<TableContentComp>();
                contentEntity.AddComponent(new RevealTableComp
                {
                    timer = new Timer(RevealSeconds),
                    reveal = true,
                    sceneLoadingOperation = string.IsNullOrEmpty(tableContentComp.sceneName) ? null
                        : UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(tableContentComp.sceneName, UnityEngine.SceneManagement.LoadSceneMode.Additive),
                    tiltAlphaStart = tableContentComp.tilt != null ? tableContentComp.tilt.color.a : 1f
                });
            }
            if (unlockerComp.moneyRewardedPanelMono != null)
                unlockerComp.moneyRewardedPanelMono.gameObject.SetActive(false);
            if (unlockerComp.supportMultipleOperations)
                unlockerComp.nRemaining = unlockerComp.price;
            else
                entity.GetComponent<TransformComp>().transform.gameObject.SetActive(false);
        }
    }
}
