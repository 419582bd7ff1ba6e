using System.Collections.Generic;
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
        /// <summary>The characters that may interact with it now (in one of its areas); InteractionSystem keeps it.</summary>
        public List<Entity> interactingCharacters;
    }

    /// <summary>Makes its entity something characters interact with.</summary>
    public class InteractionSerialized : Pelnelin.SelsaNex.SerializedComponent<InteractionComp>
    {
        public override object GetComponentData(World world) => new InteractionComp { interactingCharacters = new List<Entity>() };
    }
}
