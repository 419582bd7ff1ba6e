/*
 * Each PreUpdate calls UpdateClick on every ButtonComp, by ref and with its entity, so any changes
 * it makes are kept.
 */
using Pelnelin.Ecs;

namespace Pelnelin.SelsaNex.UI
{
    public class UISystem : Pelnelin.Ecs.System
    {
        private readonly Filter<ButtonComp> buttonFilter;
        private readonly Filter clickedFilter;

        public override void PreUpdate()
        {
            buttonFilter.ForEach((Entity entity, ref ButtonComp buttonComp) =>
            {
                buttonComp.UpdateClick(entity);
            });
        }
    }
}
