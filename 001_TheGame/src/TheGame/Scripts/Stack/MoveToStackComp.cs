using Pelnelin.Ecs;
using ZenreLin.Utils;
using UnityEngine;

namespace TheGame.Scripts.Stack
{
    /// <summary>
    /// Timers, start position and random offset for moving an item onto a stack.
    /// </summary>
    public struct MoveToStackComp : IComponent
    {
        public Timer waitTimer;
        public Timer timer;

        public Vector3 startPos;
        /// <summary>
        /// Random offset for each item.
        /// </summary>
        public Vector3 randomOffset;

        public bool haptic;
    }
    
    /// <summary>
    /// Current position and rotation of a stacked item.
    /// </summary>
    public struct StackInfoComp : IComponent
    {
        public Vector3 currentPos;
        public Quaternion currentRotation;
        /// <summary>Room the item takes on a stack, instead of the stack's elementHeight.</summary>
        public float height;

    }
}
