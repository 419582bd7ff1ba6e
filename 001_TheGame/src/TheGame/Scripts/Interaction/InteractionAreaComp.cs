/*
 * Component for an area around an interactable entity. It points to that entity and holds active
 * and idle objects, a shape group and a layer mask for requesters. The list of characters is not
 * serialized, so the inspector never sets it.
 */
using System.Collections.Generic;
using Pelnelin.Ecs;
using ZenreLin.Shapes;
using UnityEngine;

namespace TheGame.Scripts.Interaction
{
    [System.Serializable]
    public struct InteractionAreaComp: IComponent
    {
        public Entity interactableEntity;
        public GameObject active;
        public GameObject idle;
        public ShapeGroup shapeGroup;
        public LayerMask requesterLayerMask;
        /// <summary>The characters in the area now, from its trigger's events.</summary>
        [System.NonSerialized] public List<Entity> interactingCharacters;
    }
}
