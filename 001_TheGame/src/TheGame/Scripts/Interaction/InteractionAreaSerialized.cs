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

        /// <summary>
        /// The area serves the interactable set here (its own object when not set); a character
        /// counts as a requester when its layer is in requesterLayerMask (any layer when empty).
        /// </summary>
        public override object GetComponentData(World world)
        {
            var comp = serializedData;
            var interactable = interactableEntity != null ? interactableEntity : GetComponent<GameObjectEntity>();
            interactable.Convert(world);
            comp.interactableEntity = interactable.Entity;
            comp.interactingCharacters = new System.Collections.Generic.List<Entity>();
            return comp;
        }
        private void OnDrawGizmos()
        {
        }
    }
}
