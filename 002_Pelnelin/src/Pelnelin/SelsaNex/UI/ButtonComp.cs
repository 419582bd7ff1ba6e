using Pelnelin.Ecs;

namespace Pelnelin.SelsaNex.UI
{
    public struct ButtonComp : IComponent
    {
        /// <summary>
        /// Copies of this component share one ButtonMono rather than copying it.
        /// </summary>
        public ButtonMono buttonMono;
    }
}
