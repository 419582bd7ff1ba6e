/*
 * Pairs a float timer with an action that takes the entity.
 */
using Pelnelin.Ecs;
using System;
using UnityEngine;
namespace Pelnelin.SelsaNex.Components
{
    public struct CallLaterComp : IComponent
    {
        public float timer;
        public Action<Entity> action;
    }
}
