using Pelnelin.Ecs;
using UnityEngine;

namespace Pelnelin.SelsaNex.Components
{
    /// <summary>
    /// Links an entity to its Unity Transform. Camera systems read pose through it.
    /// </summary>
    public struct TransformComp : IComponent
    {
        /// <summary>Runs on the component when it is removed from its entity; TransformSystem sets it.</summary>
        public static RefAction<TransformComp> CustomReset;

        public Transform transform;
        public GameObjectEntity gameObjectEntity;
    }
}
