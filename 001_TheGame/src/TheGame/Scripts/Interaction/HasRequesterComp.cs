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
        /// <summary>Whether any requester is in the area now.</summary>
        public bool inArea;
    }
}
