/*
 * Component moving money along a cubic Bezier path given by four control points, with a wait
 * duration, a movement timer and its unlocker entity.
 */
using Pelnelin.Ecs;
using ZenreLin.Utils;
using UnityEngine;

namespace TheGame.Unlock
{
    public struct MoneyMovementComp : IComponent
    {
        public Vector3 bezierP1;
        public Vector3 bezierP2;
        public Vector3 bezierP3;
        public Vector3 bezierP4;

        public float waitDuration;
        public Timer movementTimer;

        public Entity unlockerEntity;

    }
}
