/*
 * These are ECS components for entities that carry a stack of other entities. StackComp keeps the
 * items in a list, with the last element on top. Push and Pop add and remove MoveToStackComp,
 * which StackSystem reads to animate an item jumping onto the stack. ClearStack empties the list
 * and sends analytics for the items it held. Spring is the damped spring that GridPlacementComp
 * keeps for the top and middle of a stack, and the serialized classes build each component's
 * runtime data.
 */
using System.Collections.Generic;
using BelmeLia;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;
using Pelnelin.SelsaNex.SerializedComponents;
using TheGame.Scripts.Services;
using UnityEngine;
using Ecs = Pelnelin.Ecs;

namespace TheGame.Scripts.Stack
{
    /// <summary>
    /// Adds nothing to the base behaviour; the base class builds the component data.
    /// </summary>
    public class GridPlacementSerialized : SerializedComponent<GridPlacementComp>
    {
        public override object GetComponentData(Ecs.World world) { return base.GetComponentData(world); }
    }

    [System.Serializable]
    public struct Spring
    {
        public float spring;
        public float damping;
        public float offsetAmount;

        /// <summary>
        /// Runtime state only: both start as zero vectors and are not saved.
        /// </summary>
        [System.NonSerialized] public Vector3 pos;
        [System.NonSerialized] public Vector3 vel;

        /// <summary>
        /// Scales the spring's lag behind the target. With target (0,2,0), pos (0,1,0) and
        /// offsetAmount 0.5, the result is (0,0.5,0).
        /// </summary>
        public Vector3 Offset(Vector3 targetPos)
        {
            return (targetPos - pos) * offsetAmount;
        }

        /// <summary>
        /// Velocity is updated before position, so the new velocity moves the point. With spring
        /// 10, damping 2, pos 0, vel 0, target 1 and deltaTime 0.1, the acceleration is 10, so vel
        /// becomes 1 and pos becomes 0.1.
        /// </summary>
        public void Update(Vector3 targetPos, float deltaTime)
        {
            var currentAccel = (targetPos - pos) * spring;
            currentAccel -= vel * damping;

            vel += currentAccel * deltaTime;
            pos += vel * deltaTime;
        }
    }

    [System.Serializable]
    public struct StackComp : Ecs.IComponent
    {
        public List<Ecs.Entity> stackList;
        public bool playersStack;
        /// <summary>How many items the stack holds at most.</summary>
        public int capacity;
        /// <summary>Held up to hand over, near an interaction area, rather than carried low.</summary>
        [System.NonSerialized] public bool pickedUp;

        public void PickUpStack(Ecs.World world) => pickedUp = true;

        public void DropUpStack(Ecs.World world) => pickedUp = false;

        /// <summary>
        /// With a capacity of 0 or less the stack counts as full even when empty. Push does not
        /// check this, so callers must.
        /// </summary>
        public bool IsFull => stackList.Count >= capacity;

        /// <summary>
        /// Puts the item on top: it jumps over from where it is (MoveToStackComp), then follows
        /// the stack.
        /// </summary>
        public void Push(Ecs.Entity item, bool haptic)
        {
            // The item is appended, making it the top. Its current world position is recorded as
            // the start of the jump, which StackSystem times against MoveToStackDuration.
            stackList.Add(item);
            item.AddComponent(new MoveToStackComp
            {
                startPos = item.GetComponent<TransformComp>().transform.position,
                timer = new ZenreLin.Utils.Timer(MoveToStackDuration),
                haptic = haptic
            });
        }

        /// <summary>Takes the topmost item that matches off the stack; Entity.Null when none does.</summary>
        public Ecs.Entity Pop(System.Predicate<Ecs.Entity> match)
        {
            // Searches from the top down, so the highest matching item is taken. Dropping
            // MoveToStackComp stops any jump that is still running.
            for (var i = stackList.Count - 1; i >= 0; i--)
            {
                var item = stackList[i];
                if (!match(item))
                    continue;
                stackList.RemoveAt(i);
                item.DelComponent<MoveToStackComp>();
                return item;
            }
            return Ecs.Entity.Null;
        }

        public const float MoveToStackDuration = 0.3f;

        public void ClearStack()
        {
            // The rate-us prompt is shown once: PlayerData.ShowRateUs tells it was.
            var hasRated = PlayerData.ShowRateUs;
            // Items with resource index 999 take the rate-us branch. Every other item bumps the
            // CrtMat counter and reports the new value; for example, a stored 4 becomes 5 and the
            // event carries 5.
            foreach (var entity in stackList)
            {
                if (entity.HasComponent<EcsUnity.PickupableResourceCreator>() && entity.GetComponent<EcsUnity.PickupableResourceCreator>().pickupableResourceIndex == 999)
                {
                    // Fires only for the player's stack, and only if the prompt was not already
                    // shown when clearing began. The break skips counting any later items in the
                    // list.
                    if (playersStack && !hasRated)
                    {
                        PlayerData.ShowRateUs = true;

                        AnalyticsService.SendRateUsPopped();
                        break;
                    }
                }
                else
                {
                    var crtMat = PelnelinPlayerPrefs.GetInt("CrtMat");
                    PelnelinPlayerPrefs.SetInt("CrtMat", crtMat + 1);

                    AnalyticsService.SendUnlockEvent("Material", Levels.TotalGameLevelToPelnelinLevel + 1,
                        crtMat + 1);
                }
            }

            // Only the list is emptied; the item entities themselves are not touched here.
            stackList.Clear();
        }
    }

    public class StackSerialized : SerializedComponent<StackComp>
    {
        /// <summary>
        /// Each component gets its own new list, and only playersStack and capacity come from the
        /// serialized data.
        /// </summary>
        public override object GetComponentData(Ecs.World world) { return new StackComp { stackList = new List<Ecs.Entity>(), playersStack = serializedData.playersStack, capacity = serializedData.capacity }; }
    }
}
