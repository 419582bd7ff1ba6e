using Pelnelin.Ecs;
using TheGame.Scripts.Interaction;
using UnityEngine;

namespace TheGame.Scripts.Combine
{
    /// <summary>
    /// Every frame, draws each interactable holder's held entity parented to that holder.
    /// </summary>
    public class HolderSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<HolderComp, InteractionComp> holderInteractionFilter = Filter<HolderComp, InteractionComp>.CreateWithEntity();

        public override void Update()
        {
            holderInteractionFilter.Iterate(((Entity entity, ref HolderComp holderComp, ref InteractionComp interactionComp) =>
            {
                DrawHeldEntity.DrawSetParentEntity(entity, world);
            }));
        }
    }
}
