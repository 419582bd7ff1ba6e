/*
 * Attaches a plain string name to an entity.
 */
using Pelnelin.Ecs;
using UnityEngine;
using UnityEngine.UI;

namespace Pelnelin.SelsaNex
{
    public struct DebugNameComp : IComponent
    {
        public string name;
    }
}
