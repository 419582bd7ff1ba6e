/*
 * Serializable component holding a hold-position transform and the entity held there.
 */
using System;
using Pelnelin;
using Pelnelin.Ecs;
using UnityEngine;

namespace TheGame.Scripts.Combine
{
    [Serializable]
    public struct HolderComp : IComponent
    {
        public Transform holdPosition;
        public Entity heldEntity;
    }
}
