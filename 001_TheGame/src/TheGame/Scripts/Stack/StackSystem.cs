using Pelnelin.SelsaNex.Components;
using TheGame.Scripts.CarrySystem;
using TheGame.Scripts.Character;
using UnityEngine;
using Ecs = Pelnelin.Ecs;

namespace TheGame.Scripts.Stack
{
    public class StackSystem : Ecs.System
    {
        private readonly Ecs.Filter<StackComp, GridPlacementComp, TransformComp> stackGridPlacementFilter;
        private readonly Ecs.Filter<CharacterComp, CarryComp> carrierFilter;

        private const float DefaultElementHeight = 0.3f;
        private const float JumpHeight = 1f;

        /// <summary>What a character carries is its stack: its CarryComp reads the stack's list.</summary>
        public override void Awake()
        {
            carrierFilter.ForEach((ref CharacterComp characterComp, ref CarryComp carryComp) =>
            {
                if (characterComp.stackEntity.HasComponent<StackComp>())
                    carryComp.entities = characterComp.stackEntity.GetComponent<StackComp>().stackList;
            });
        }

        public override void Update()
        {
            stackGridPlacementFilter.ForEach(UpdateStack);
        }

        /// <summary>
        /// Each item sits the height of the one below (its StackInfoComp's, else elementHeight)
        /// above it, on the placement centre (the holder's own transform when none is set), turned
        /// by rotationOffsetPerLayer a layer. The
        /// top and middle springs lag behind the stack as it moves, so the stack bends. An item
        /// coming onto the stack jumps from where it was to its place, then follows it.
        /// </summary>
        private void UpdateStack(Ecs.Entity entity, ref StackComp stackComp,
            ref GridPlacementComp gridPlacementComp, ref TransformComp transformComp)
        {
            var center = gridPlacementComp.placementCenter != null ? gridPlacementComp.placementCenter : transformComp.transform;
            var height = gridPlacementComp.elementHeight > 0f ? gridPlacementComp.elementHeight : DefaultElementHeight;
            var count = stackComp.stackList.Count;
            var up = center.up;
            var topTarget = center.position + up * height * count;
            var midTarget = center.position + up * height * count * 0.5f;
            gridPlacementComp.topSpring.Update(topTarget, World.DeltaTime);
            gridPlacementComp.midSpring.Update(midTarget, World.DeltaTime);
            var topOffset = gridPlacementComp.topSpring.Offset(topTarget);
            var midOffset = gridPlacementComp.midSpring.Offset(midTarget);

            var below = 0f;
            for (var i = 0; i < count; i++)
            {
                var item = stackComp.stackList[i];
                var itemBase = below;
                below += item.HasComponent<StackInfoComp>() ? item.GetComponent<StackInfoComp>().height : height;
                if (!item.HasComponent<TransformComp>())
                    continue;
                var bend = count > 1 ? i / (float)(count - 1) : 0f;
                var place = center.position + up * itemBase - Vector3.Lerp(midOffset, topOffset, bend);
                var itemTransform = item.GetComponent<TransformComp>().transform;
                itemTransform.rotation = center.rotation * Quaternion.Euler(0f, gridPlacementComp.rotationOffsetPerLayer * i, 0f);
                if (!item.HasComponent<MoveToStackComp>())
                {
                    itemTransform.position = place;
                    continue;
                }

                ref var moveToStackComp = ref item.GetComponent<MoveToStackComp>();
                var t = moveToStackComp.timer.GetAsPercent();
                itemTransform.position = Vector3.Lerp(moveToStackComp.startPos, place, t) + Vector3.up * JumpHeight * 4f * t * (1f - t);
                if (!moveToStackComp.timer.Finished)
                    continue;
                if (moveToStackComp.haptic)
                    VibrationManager.Instance.LightImpact();
                item.DelComponent<MoveToStackComp>();
            }
        }
    }
}
