/*
 * Component carrying one InputData value for its entity.
 */
using Pelnelin.Ecs;
using UnityEngine;

namespace Pelnelin.SelsaNex.Input
{
    public struct InputListenerComp : IComponent
    {
        public Pelnelin.SelsaNex.Input.InputData input;
    }
}
