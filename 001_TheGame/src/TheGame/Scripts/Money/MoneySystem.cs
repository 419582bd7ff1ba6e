using Pelnelin;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;
using Pelnelin.Ecs;
using BelmeLia.Collectibles;
using UnityEngine;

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

        private readonly Collider[] colliders = new Collider[64];
        private readonly LayerMask moneyMask;

        public override void Update()
        {
            collectibleUIFilter.ForEach((ref CollectibleUIComp collectibleUIComp) =>
            {
                // The stored float is the value currently shown while counting; a missing key
                // reads as 0, so each count-up starts from 0 after the key is deleted.
                float playerCoinCount = PlayerPrefs.GetFloat(collectibleUIComp.CollectedValueKey, 0);

                // Once the shown value reaches the target, the key is deleted so the next pickup
                // starts a fresh count-up.
                if (playerCoinCount >= collectibleUIComp.CollectedValue)
                {
                    collectibleUIComp.CollectedValueText.text = $"{playerCoinCount}";
                    PlayerPrefs.DeleteKey(collectibleUIComp.CollectedValueKey);
                }
                else if (playerCoinCount < collectibleUIComp.CollectedValue)
                {
                    if (collectibleUIComp.CurrentAnimationTime < collectibleUIComp.AnimationTime)
                    {
                        collectibleUIComp.CurrentAnimationTime += Time.deltaTime;

                        // Lerping from the stored value each frame eases the count; with
                        // AnimationTime 0.2 and a 0.016 frame, t grows by about 0.08 per frame.
                        var t = collectibleUIComp.CurrentAnimationTime / collectibleUIComp.AnimationTime;

                        float newMoneyValue = Mathf.Lerp(playerCoinCount, collectibleUIComp.CollectedValue, t);
                        playerCoinCount = newMoneyValue;

                        PlayerPrefs.SetFloat(collectibleUIComp.CollectedValueKey, newMoneyValue);

                        collectibleUIComp.CollectedValueText.text = $"{(int)newMoneyValue}";
                    }
                    else
                    {
                        // When the animation time is used up, the exact target is shown, so
                        // rounding in the lerp never leaves the counter short.
                        collectibleUIComp.CollectedValueText.text = $"{(int)collectibleUIComp.CollectedValue}";
                        PlayerPrefs.DeleteKey(collectibleUIComp.CollectedValueKey);
                        collectibleUIComp.CurrentAnimationTime = 0;
                    }
                }
            });

            collectedMoneyFilter.ForEach((Entity entity, ref CollectedComp collectedComp, ref TransformComp transformComp) =>
            {
                // Phase one scales the pickup from 1 to HitScale over AnimationTime; phase two
                // flies it while CurrentTime stays under FlyDuration, which is measured from the
                // same start, so with .125 and .25 the flight takes the remaining .125 seconds.
                if (collectedComp.CurrentTime < collectedComp.AnimationTime)
                {
                    collectedComp.CurrentTime += Time.deltaTime;
                    float t = collectedComp.CurrentTime / collectedComp.AnimationTime;
                    float scale = Mathf.Lerp(1, HitScale, t);
                    transformComp.transform.localScale = Vector3.one * scale;
                }
                else if (collectedComp.CurrentTime < FlyDuration)
                {
                    collectedComp.CurrentTime += Time.deltaTime;
                    float t = collectedComp.CurrentTime / FlyDuration;
                    Transform moneyTransform = transformComp.transform;
                    // Lerping from the current position each frame with a rising t makes the
                    // pickup close in faster toward the end.
                    collectibleUIFilter.ForEach((ref CollectibleUIComp collectibleUiComp) =>
                        moneyTransform.position = Vector3.Lerp(moneyTransform.position, collectibleUiComp.TargetPosition.position, t));
                }
                else
                {
                    float moneyValue = collectedComp.MoneyValue;
                    collectibleUIFilter.ForEach((ref CollectibleUIComp collectibleUIComp) =>
                    {
                        // Each arriving pickup raises the target and restarts the 0.2 second
                        // count-up from whatever value is stored.
                        collectibleUIComp.CollectedValue += moneyValue;
                        collectibleUIComp.AnimationTime = 0.2f;
                        collectibleUIComp.CurrentAnimationTime = 0f;
                    });
                    
                    // The entity and its object are destroyed together so the filter never sees a
                    // transform that no longer exists.
                    World.DestroyEntity(entity);
                    World.DestroyObject(transformComp.transform.gameObject);
                }
            });

            // Skip if player does not exist on scene
            if (PlayerEntity == Entity.Null)
                return;

            Vector3 playerPos = World.GetComponent<TransformComp>(PlayerEntity).transform.position;

            // The buffer holds 64 hits; extra colliders in range are picked up on a later frame.
            int size = Physics.OverlapSphereNonAlloc(playerPos, CollectionRadius, colliders, moneyMask);
            for (int i = 0; i < Mathf.Min(size, colliders.Length); i++)
            {
                // Colliders without a GameObjectEntity are not ECS money and are ignored.
                if (!colliders[i].TryGetComponent(out GameObjectEntity goEntity))
                    continue;

                CollectedComp collectedComp = new CollectedComp
                {
                    AnimationTime = .125f,
                    FlyingTime = .25f,
                    CurrentTime = 0f,
                    MoneyValue = 1f,
                };

                Entity moneyEntity = goEntity.Entity;
                World.AddComponent(moneyEntity, collectedComp);

                // Removing these components takes the pickup out of the other systems so only this
                // one drives it.
                World.RemoveComponent<BehaviourComponent>(moneyEntity);
                World.RemoveComponent<RenderersComponent>(moneyEntity);
            }
        }
    }
}
