/*
 * Component holding a float lifeTime for its entity.
 */
using Pelnelin.Ecs;
using System;

namespace Pelnelin.SelsaNex.DestroySystems
{
    [Serializable]
    public struct DestroyLaterComp : IComponent
    {
        public float lifeTime;
    }
}
