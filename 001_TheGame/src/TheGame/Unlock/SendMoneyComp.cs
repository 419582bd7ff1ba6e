/*
 * Component for sending money: a timer, a target position, the nMoney count and the requester
 * entity.
 */
using Pelnelin.Ecs;
using ZenreLin.Utils;
using UnityEngine;

namespace TheGame.Unlock
{
    public struct SendMoneyComp : IComponent
    {
        public Timer timer;

        public Vector3 targetPos;

        public int nMoney;

        public Entity requesterEntity;
    }
}
