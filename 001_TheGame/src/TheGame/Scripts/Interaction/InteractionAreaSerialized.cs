using Pelnelin.SelsaNex;
using Pelnelin.Ecs;
using UnityEngine;

namespace TheGame.Scripts.Interaction
{
    /// <summary>
    /// Serialized settings for an area that detects characters near an interactable.
    /// </summary>
    public class InteractionAreaSerialized : SerializedComponent<InteractionAreaComp>
    {
        /// <summary>
        /// Entity the area belongs to, assigned in the inspector.
        /// </summary>
        public GameObjectEntity interactableEntity;
        private void OnDrawGizmos()
        {
        }
    }
}
