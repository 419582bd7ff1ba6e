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

        [System.NonSerialized] public Vector3 pos;
        [System.NonSerialized] public Vector3 vel;

        /// <summary>
        /// Returns the gap to the target scaled by offsetAmount. With an offsetAmount of 0.5 and a
        /// gap of 2, the offset is 1.
        /// </summary>
        public Vector3 Offset(Vector3 targetPos)
        {
            return (targetPos - pos) * offsetAmount;
        }

        /// <summary>
        /// Damped spring stepped with semi-implicit Euler: velocity is updated first, then position
        /// uses the new velocity. The result depends on deltaTime.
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
        /// <summary>Held up to hand over, near an interaction area, rather than carried low.</summary>
        [System.NonSerialized] public bool pickedUp;

        public void PickUpStack(Ecs.World world) => pickedUp = true;

        public void DropUpStack(Ecs.World world) => pickedUp = false;

        public void ClearStack()
        {
            // A value below zero counts as rated, the same test TutorialSystem uses.
            var hasRated = PelnelinPlayerPrefs.GetInt("HasRated", 0) < 0;
            foreach (var entity in stackList)
            {
                // An entity with resource index 999 raises the rate-us event at most once per
                // clear, and the loop breaks there. Entities after it are not counted as
                // materials.
                if (entity.GetComponent<EcsUnity.PickupableResourceCreator>().pickupableResourceIndex == 999)
                {
                    if (playersStack && !hasRated)
                    {
                        var crtMoney = PelnelinPlayerPrefs.GetInt("HasRated", 0);
                        // Adds the entity's grid index plus 1 to "HasRated". Index 0 raises it by
                        // 1.
                        PelnelinPlayerPrefs.SetInt("HasRated", crtMoney + entity.GetComponent<GridPlacementComp>().index + 1);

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

            stackList.Clear();
        }
    }

    public class StackSerialized : SerializedComponent<StackComp>
    {
        /// <summary>
        /// Each entity gets its own list, so stacks never share one.
        /// </summary>
        public override object GetComponentData(Ecs.World world) { return new StackComp { stackList = new List<Ecs.Entity>() }; }
    }
}
