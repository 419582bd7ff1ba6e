/*
 * Serves customers dishes from the stacks of characters standing in their area and pays for them
 * in coin objects. Each frame OnInteract pops the wanted dish from one character, marks the
 * customer in servedCustomers and starts ServeAndEat. That coroutine moves the dish to the mouth,
 * plays the eating animation, removes the dish, records income and attaches a SpawnMoneyComp.
 * OnDeserve then steps that component through its phases: sinking, paying and swapping in the next
 * model, waiting, and rising. At the end it unmarks the customer so it can be served again. Start
 * must fill dishPriceMap before any serve reads it.
 */
using System.Collections;
using System.Collections.Generic;
using Pelnelin.Ecs;
using TheGame.Scripts.Character;
using TheGame.Scripts.Dish;
using TheGame.Scripts.Interaction;
using TheGame.Scripts.Message;
using TheGame.Scripts.Stack;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;
using Pelnelin.SelsaNex.Input;
using Pelnelin.Tween;
using BelmeLia;
using TheGame.Scripts.TestMode;
using UnityEngine;
using ZenreLin.Utils;

namespace TheGame.Scripts.Customer
{
    public class CustomerSystem : Pelnelin.Ecs.System
    {
        /// <summary>
        /// Used only in Start, to read prices and set up every customer once.
        /// </summary>
        private readonly Filter<CustomerComp> customerInitFilter;
        private readonly Filter<CustomerComp, InteractionComp> customerInteractionFilter;
        private readonly Filter<CustomerComp, SpawnMoneyComp> spawnMoneyFilter;
        private readonly PrefabReferences prefabReferences;

        private const float UpDuration = 0.5f;
        private const float DownDuration = 0.5f;

        /// <summary>
        /// One price per dish type; if two customers want the same type at different prices, the
        /// last one visited in Start sets it.
        /// </summary>
        private readonly Dictionary<DishComp.Type, int> dishPriceMap = new Dictionary<DishComp.Type, int>();

        /// <summary>Customers served and not yet replaced by the next one: they take no other dish.</summary>
        private readonly HashSet<Entity> servedCustomers = new HashSet<Entity>();
        /// <summary>Who was told already that their dishes are not wanted here, so it is said once a visit.</summary>
        private readonly HashSet<(Entity, Entity)> refused = new HashSet<(Entity, Entity)>();

        /// <summary>
        /// Both the dish tween and the first wait use this value, so the dish reaches the mouth
        /// just as eating begins.
        /// </summary>
        private const float ServeSeconds = 0.3f;
        /// <summary>How far the customer sinks out of sight before the next one comes up.</summary>
        private const float SinkDepth = 3f;
        /// <summary>
        /// Coin i is placed i × 0.1 above moneySpawnPos; a price of 5 gives coins at heights 0,
        /// 0.1, 0.2, 0.3 and 0.4.
        /// </summary>
        private const float CoinHeight = 0.1f;
        
        private readonly LevelSettings levelSettings;
        private readonly TestStats testStats;
        
        /// <summary>
        /// Prices come from the customers' dishes (DishScriptable.price); each customer shows the
        /// dish it wants and its first model.
        /// </summary>
        public override void Start()
        {
            customerInitFilter.ForEach((ref CustomerComp customerComp) =>
            {
                dishPriceMap[customerComp.dish.type] = customerComp.dish.price;
                customerComp.dishIcon.sprite = customerComp.dish.icon;
                UpdateCharacter(ref customerComp);
            });
        }

        static void UpdateCharacter(ref CustomerComp customerComp)
        {
            // Wraps the index; with 3 models, index 3 becomes 0. An empty customers array throws
            // here, because % by zero fails.
            customerComp.customerIdx %= customerComp.customers.Length;
            for (var i = 0; i < customerComp.customers.Length; i++)
                customerComp.customers[i].customer.SetActive(i == customerComp.customerIdx);
            customerComp.customers[customerComp.customerIdx].customerAnimator.Play(AnimationConstants.Customer_Wait_StateName);
        }

        public override void Update()
        {
            // Interactions run before the money phases in each frame, so a customer being paid is
            // already in servedCustomers and takes no dish.
            customerInteractionFilter.ForEach(OnInteract);
            spawnMoneyFilter.ForEach(OnDeserve);
        }

        IEnumerator ServeAndEat(Entity characterEntity, Entity customerEntity, Entity dishEntity, bool isPlayer)
        {
            var customerComp = customerEntity.GetComponent<CustomerComp>();
            var model = customerComp.customers[customerComp.customerIdx];
            customerComp.dishIcon.enabled = false;
            MessageSystem.Show(prefabReferences.rightInteractionMessage, characterEntity.GetComponent<TransformComp>().transform);
            // The tween runs alongside the coroutine; only the wait that follows holds the rest
            // back until the dish arrives.
            dishEntity.Tween().MoveTo(ServeSeconds, customerComp.mouthTransform.position, Easing.GetEasingFunction(Easing.EaseEnum.InQuad)).Start();
            yield return new WaitForSeconds(ServeSeconds);

            var particle = Object.Instantiate(customerComp.eatingParticleEntityPrefab, model.eatingParticleSpawnPos.position, Quaternion.identity);
            model.customerAnimator.Play(AnimationConstants.Customer_Eat_StateName);
            yield return new WaitForSeconds(customerComp.waitDuration);

            World.DestroyObject(particle);
            World.DestroyObject(dishEntity.GetComponent<TransformComp>().transform.gameObject);
            World.DestroyEntity(dishEntity);
            var price = dishPriceMap[customerComp.dish.type];
            // A character with a JoystickListenerComp counts as the player; all others count as
            // helpers.
            if (isPlayer) testStats.playerIncome += price;
            else testStats.helperIncome += price;
            // OnDeserve sinks the customer only while the down timer is active. The wait and up
            // timers get only their intervals here and are started by OnDeserve at the matching
            // phase.
            customerEntity.AddComponent(new SpawnMoneyComp
            {
                customerMovementDownTimer = new Timer(DownDuration),
                waitTimer = new Timer { interval = customerComp.waitDuration },
                customerMovementUpTimer = new Timer { interval = UpDuration },
                nMoney = price
            });
        }
        
     
        //Event Callback Handlers ------------------------
        
        /// <summary>
        /// A waiting customer takes the dish it wants from a character in its area; a character
        /// bringing only other dishes is told once a visit that they are not wanted.
        /// </summary>
        void OnInteract(Entity entity, ref CustomerComp customerComp,
            ref InteractionComp interactionComp)
        {
            var interacting = interactionComp.interactingCharacters;
            // Drops this customer's refusals for characters that have left its area, so a
            // character who comes back is told again.
            refused.RemoveWhere(pair => pair.Item1 == entity && !interacting.Contains(pair.Item2));
            if (servedCustomers.Contains(entity))
                return;
            var wanted = customerComp.dish.type;
            foreach (var characterEntity in interacting)
            {
                ref var stackComp = ref characterEntity.GetComponent<CharacterComp>().stackEntity.GetComponent<StackComp>();
                // Returns Entity.Null when the stack holds no dish of the wanted type.
                var dishEntity = stackComp.Pop(item => item.HasComponent<DishComp>() && item.GetComponent<DishComp>().type == wanted);
                if (dishEntity == Entity.Null)
                {
                    // The message is shown only if the character carries some dish and the pair is
                    // new; HashSet.Add returns false for a pair already recorded.
                    if (stackComp.stackList.Exists(item => item.HasComponent<DishComp>()) && refused.Add((entity, characterEntity)))
                        MessageSystem.Show(prefabReferences.wrongInteractionMessage, characterEntity.GetComponent<TransformComp>().transform);
                    continue;
                }
                // The customer is marked before the coroutine starts, so later frames cannot hand
                // it a second dish while it eats.
                servedCustomers.Add(entity);
                StartCoroutine(ServeAndEat(characterEntity, entity, dishEntity, characterEntity.HasComponent<JoystickListenerComp>()));
                // One dish per visit: no other character is checked once one has served.
                return;
            }
        }
        
        /// <summary>
        /// Handles customers that carry a SpawnMoneyComp, through spawnMoneyFilter: the customer
        /// sinks, leaves its money piled at moneySpawnPos, the next customer waits below and comes
        /// up wanting the dish again.
        /// </summary>
        void OnDeserve(Entity entity, ref CustomerComp customerComp, ref SpawnMoneyComp spawnMoneyComp)
        {
            var container = customerComp.customerContainerTransform;
            // Phase 1 sinks the customer: at 50 % the container sits at −1.5, at 100 % at −3.
            if (spawnMoneyComp.customerMovementDownTimer.Active)
            {
                container.localPosition = Vector3.down * (SinkDepth * spawnMoneyComp.customerMovementDownTimer.GetAsPercent());
                return;
            }
            // Phase 2 runs once, in the frame after the sink: the wait timer is then neither
            // active nor finished. It snaps the container fully down, drops nMoney coins, shows
            // the next model and starts the wait.
            if (!spawnMoneyComp.waitTimer.Active && !spawnMoneyComp.waitTimer.Finished)
            {
                container.localPosition = Vector3.down * SinkDepth;
                for (var i = 0; i < spawnMoneyComp.nMoney; i++)
                    Object.Instantiate(prefabReferences.moneyEntity, customerComp.moneySpawnPos.position + Vector3.up * (CoinHeight * i), Quaternion.identity);
                customerComp.customerIdx++;
                UpdateCharacter(ref customerComp);
                spawnMoneyComp.waitTimer.Start();
            }
            if (spawnMoneyComp.waitTimer.Active)
                return;
            // Started only once; later frames just read its progress.
            if (!spawnMoneyComp.customerMovementUpTimer.Active && !spawnMoneyComp.customerMovementUpTimer.Finished)
                spawnMoneyComp.customerMovementUpTimer.Start();
            // The mirror of the sink: at 50 % the container is at −1.5, and at 100 % it is back at
            // 0.
            container.localPosition = Vector3.down * (SinkDepth * (1f - spawnMoneyComp.customerMovementUpTimer.GetAsPercent()));
            if (!spawnMoneyComp.customerMovementUpTimer.Finished)
                return;
            customerComp.dishIcon.enabled = true;
            servedCustomers.Remove(entity);
            // Removing the component takes the customer out of spawnMoneyFilter, so this sequence
            // does not run again until the next serve.
            entity.DelComponent<SpawnMoneyComp>();
        }
    }
}
