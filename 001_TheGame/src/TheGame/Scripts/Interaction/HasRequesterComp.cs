using System.Collections.Generic;
using Pelnelin.Ecs;

namespace TheGame.Scripts.Interaction
{
    public struct HasRequesterComp : IComponent
    {
        /// <summary>
        /// Entities currently requesting this interactable.
        /// </summary>
        public List<Entity> requesters;
    }
}
