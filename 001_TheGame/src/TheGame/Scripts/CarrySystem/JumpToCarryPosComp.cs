/*
 * State for a jump to the carry position: the start position, a wait timer and a jump timer.
 */
using Pelnelin;
using Pelnelin.Ecs;
using PellaLin;
using ZenreLin.Utils;
using UnityEngine;

namespace TheGame.Scripts.CarrySystem
{
    public struct JumpToCarryPosComp : IComponent
    {
        public Vector3 startPos;
        public Timer waitTimer;
        public Timer jumpTimer;
    }
}
