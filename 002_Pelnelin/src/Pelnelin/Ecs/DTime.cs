using ZenreLin.Utils;
using UnityEngine;
using static UnityEngine.Assertions.Assert;

namespace Pelnelin.Ecs
{
    public static class DTime
    {
        /// <summary>
        /// Static and shared process-wide; the SystemManager sets them from the engine's time
        /// before its systems update.
        /// </summary>
        public static float deltaTime;
        public static float fixedDeltaTime;
    }
}
