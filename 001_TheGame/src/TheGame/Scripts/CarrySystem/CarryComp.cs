/*
 * Serializable carrier component: a capacity set as data, plus runtime-only lists of carried
 * entities and a movement path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Pelnelin;
using Pelnelin.Ecs;

namespace TheGame.Scripts.CarrySystem
{
    [Serializable]
    public struct CarryComp : IComponent
    {
        [NonSerialized]public List<Entity> entities;
        [NonSerialized]public List<Vector3>  movementPath;
        public int capacity;

        /// <summary>
        /// False when the list is null as well as when it is empty.
        /// </summary>
        public bool HasEntity => entities != null && entities.Count > 0;
    }
}
