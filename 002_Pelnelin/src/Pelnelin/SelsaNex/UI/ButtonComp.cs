using Pelnelin.Ecs;

namespace Pelnelin.SelsaNex.UI
{
    public struct ButtonComp : IComponent
    {
        /// <summary>
        /// Copies of this component share one ButtonMono rather than copying it.
        /// </summary>
        public ButtonMono buttonMono;

        /// <summary>A click on the button this frame gives the entity a ButtonClickedEvent for this frame.</summary>
        public void UpdateClick(Entity entity)
        {
            if (buttonMono != null && buttonMono.clicked)
                entity.AddOneFrame<Events.ButtonClickedEvent>();
        }
    }
}
