using ZenreLin.Utils;
using UnityEngine;
using static UnityEngine.Assertions.Assert;

namespace Pelnelin.Ecs
{
    public static class DTime
    {
        /// <summary>
        /// Static and shared process-wide; nothing in this class assigns them.
        /// </summary>
        public static float deltaTime;
        public static float fixedDeltaTime;
    }
}
