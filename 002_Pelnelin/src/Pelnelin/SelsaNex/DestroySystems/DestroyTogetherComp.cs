/*
 * Component that refers to one other entity through entity.
 */
using Pelnelin.Ecs;
using UnityEngine;

namespace Pelnelin.SelsaNex.DestroySystems
{
    public struct DestroyTogetherComp : IComponent
    {
        public Entity entity;
    }
}
