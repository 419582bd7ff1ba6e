using Pelnelin.Ecs;
using Pelnelin.SelsaNex.Components;

namespace Pelnelin.SelsaNex.Systems
{
    /// <summary>
    /// Runs each queued call once, with its entity, when its timer (seconds) has run out.
    /// </summary>
    public class CallLaterSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<CallLaterComp> callLaterFilter;

        public override void PreUpdate()
        {
            // The component is deleted right after its action runs, so each queued call fires
            // once. A null action just removes the component.
            callLaterFilter.ForEach((Entity entity, ref CallLaterComp callLaterComp) =>
            {
                callLaterComp.timer -= World.DeltaTime;
                if (callLaterComp.timer > 0f)
                    return;
                var action = callLaterComp.action;
                entity.DelComponent<CallLaterComp>();
                action?.Invoke(entity);
            });
        }
    }
}
