using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;
using Pelnelin.Ecs;
using BelmeLia.Collectibles;
using UnityEngine;
using ZenreLin.Utils;

namespace TheGame.Scripts.Money
{
    /// <summary>
    /// Animates collected money toward the on-screen counter and counts the counter up; also tags
    /// money colliders near the player as collected.
    /// </summary>
    public class MoneySystem : Pelnelin.Ecs.System
    {
        private readonly Filter<CollectedComp, TransformComp> collectedMoneyFilter;
        private readonly Filter<CollectibleUIComp> collectibleUIFilter = default;
        private readonly Filter<TransformComp> collectibleTargetFilter = default;

        private const float HitScale = 1.25f;
        private const float FlyDuration = .25f;
        private const float CollectionRadius = 5f;
        private const float HitDuration = .125f;
        /// <summary>What one coin is worth.</summary>
        private const int MoneyValue = 1;

        private readonly Collider[] colliders = new Collider[64];
        private readonly LayerMask moneyMask = 1 << PhysicsLayers.MoneyLayer;

        public override void Update()
        {
            collectibleUIFilter.ForEach((ref CollectibleUIComp collectibleUIComp) =>
            {
                // nCurrentCollected is the value currently shown while counting up to the money
                // held (LevelSaveData.Money); money spent shows at once.
                int playerCoinCount = collectibleUIComp.nCurrentCollected;
                int money = TheGame.Scripts.LevelSaveData.Money;

                if (playerCoinCount >= money)
                {
                    collectibleUIComp.nCurrentCollected = money;
                    collectibleUIComp.collectibleText.text = $"{money}";
                }
                else if (playerCoinCount < money)
                {
                    if (collectibleUIComp.scaleEffectTimer.Active)
                    {
                        // Lerping from the shown value each frame eases the count.
                        var t = collectibleUIComp.scaleEffectTimer.GetAsPercent();

                        float newMoneyValue = Mathf.Lerp(playerCoinCount, money, t);
                        collectibleUIComp.nCurrentCollected = (int)newMoneyValue;

                        collectibleUIComp.collectibleText.text = $"{(int)newMoneyValue}";
                    }
                    else
                    {
                        // When the count-up time is used up, the exact target is shown, so
                        // rounding in the lerp never leaves the counter short.
                        collectibleUIComp.collectibleText.text = $"{money}";
                        collectibleUIComp.nCurrentCollected = money;
                    }
                }
            });

            collectedMoneyFilter.ForEach((Entity entity, ref CollectedComp collectedComp, ref TransformComp transformComp) =>
            {
                // Phase one scales the pickup from 1 to HitScale over the timer's interval; phase
                // two flies it while the time since the pickup stays under FlyDuration, which is
                // measured from the same start, so with .125 and .25 the flight takes the
                // remaining .125 seconds.
                if (collectedComp.timer.Active)
                {
                    float t = collectedComp.timer.GetAsPercent();
                    float scale = Mathf.Lerp(1, HitScale, t);
                    transformComp.transform.localScale = Vector3.one * scale;
                }
                else if (collectedComp.timer.Actual < FlyDuration)
                {
                    float t = collectedComp.timer.Actual / FlyDuration;
                    Transform moneyTransform = transformComp.transform;
                    // Lerping from the current position each frame with a rising t makes the
                    // pickup close in faster toward the end.
                    collectibleUIFilter.ForEach((ref CollectibleUIComp collectibleUiComp) =>
                        moneyTransform.position = Vector3.Lerp(moneyTransform.position, collectibleUiComp.collectibleIconRectTransform.position, t));
                }
                else
                {
                    // Each arriving pickup raises the money held and restarts the counters' count-up
                    // from the value they show.
                    TheGame.Scripts.LevelSaveData.Money += MoneyValue;
                    collectibleUIFilter.ForEach((ref CollectibleUIComp collectibleUIComp) =>
                        collectibleUIComp.scaleEffectTimer = new Timer(collectibleUIComp.scaleEffectDuration));
                    
                    // The entity and its object are destroyed together so the filter never sees a
                    // transform that no longer exists.
                    World.DestroyEntity(entity);
                    World.DestroyObject(transformComp.transform.gameObject);
                }
            });

            // Skip if player does not exist on scene
            if (PlayerEntity == Entity.Null)
                return;

            Vector3 playerPos = PlayerEntity.GetComponent<TransformComp>().transform.position;

            // The buffer holds 64 hits; extra colliders in range are picked up on a later frame.
            int size = Physics.OverlapSphereNonAlloc(playerPos, CollectionRadius, colliders, moneyMask);
            for (int i = 0; i < Mathf.Min(size, colliders.Length); i++)
            {
                // Colliders without a GameObjectEntity are not ECS money and are ignored.
                if (!colliders[i].TryGetComponent(out GameObjectEntity goEntity))
                    continue;

                CollectedComp collectedComp = new CollectedComp
                {
                    timer = new Timer(HitDuration),
                };

                Entity moneyEntity = goEntity.Entity;
                moneyEntity.AddComponent(collectedComp);

                // Disabling its collider takes the pickup out of physics, so it is collected once
                // and only this system drives it.
                colliders[i].enabled = false;
            }
        }
    }
}
