/*
 * AI component for going to a target and interacting with it. It holds the current phase, the
 * target, a timer to wait before moving, and fields for the previous position and a stuck count.
 */
using Pelnelin;
using Pelnelin.Ecs;
using TheGame.Scripts.Cut;
using UnityEngine;
using ZenreLin.Utils;

namespace TheGame.Scripts.AI
{
    public struct GoAndInteractComp : IComponent
    {
        public enum State
        {
            GoDestination,
            WaitInteraction,
            Jump,
        }
        public State state;
        public AIInteractionMap.TargetEntity targetEntity;
        public Timer waitBeforeMovement;
        public Vector3 oldPos;
        public int stuckCounter;
    }
}
