/*
 * Holds three timers, for movement down, movement up and waiting, plus the count nMoney, as ECS
 * component data.
 */
using ZenreLin.Utils;
using Pelnelin.Ecs;

namespace TheGame.Scripts.Customer
{
    public struct SpawnMoneyComp : IComponent
    {
        public Timer customerMovementDownTimer;
        public Timer customerMovementUpTimer;
        public Timer waitTimer;

        public int nMoney;
    }
}
