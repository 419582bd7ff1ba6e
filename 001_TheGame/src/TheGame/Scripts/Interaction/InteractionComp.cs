using Pelnelin.Ecs;

namespace TheGame.Scripts.Interaction
{
    public struct InteractionComp : IComponent
    {
        /// <summary>
        /// Entity that triggered this interaction.
        /// </summary>
        public Entity requesterEntity;
        public bool started;
    }
}
