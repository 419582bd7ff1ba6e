using Pelnelin.Ecs;
using UnityEngine;

namespace BelmeLia
{
    /// <summary>A panel is open over the level (the pause menu): messages give way while any is.</summary>
    public struct OpenedComp : IComponent
    {
    }
}

namespace BelmeLia.Player
{
    public static class PlayerController
    {
        /// <summary>Where a character's head is, from its feet.</summary>
        public static readonly Vector3 LocalHeadPosition = new Vector3(0f, 2f, 0f);
    }
}
