using Pelnelin.Ecs;
using UnityEngine;

namespace Pelnelin.SelsaNex.Components
{
    /// <summary>
    /// Links an entity to its Unity Transform. Camera systems read pose through it.
    /// </summary>
    public struct TransformComp : IComponent
    {
        public Transform transform;
        public GameObjectEntity gameObjectEntity;
    }
}
