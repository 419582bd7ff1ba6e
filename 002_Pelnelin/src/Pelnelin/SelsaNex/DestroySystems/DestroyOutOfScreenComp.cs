/*
 * Component holding a Vector3 boundSize, marked serializable for the inspector.
 */
using Pelnelin.Ecs;
using Pelnelin.SelsaNex.Components;
using UnityEngine;
using System;
using Pelnelin.SelsaNex;

namespace Pelnelin.SelsaNex.DestroySystems
{
    [Serializable]
    public struct DestroyOutOfScreenComp : IComponent
    {
        public Vector3 boundSize;
    }
}
