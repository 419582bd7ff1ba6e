/*
 * Preparation component whose only state is a single timer.
 */
using Pelnelin;
using Pelnelin.Ecs;
using UnityEngine;
using ZenreLin.Utils;

namespace TheGame.Scripts.Combine
{
    public struct PrepareComp : IComponent
    {
        public Timer timer;
    }
}
