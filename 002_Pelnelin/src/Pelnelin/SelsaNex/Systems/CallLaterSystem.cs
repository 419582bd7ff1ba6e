using Pelnelin.Ecs;
using Pelnelin.SelsaNex.Components;

namespace Pelnelin.SelsaNex.Systems
{
    /// <summary>
    /// Runs each queued call once, on the update after it was queued.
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
                callLaterComp.action?.Invoke();
                entity.Del<CallLaterComp>();
            });
        }
    }
}
