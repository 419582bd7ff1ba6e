using Pelnelin.Ecs;

namespace TheGame.Scripts.Other
{
    /// <summary>
    /// Declares no members; any behaviour comes only from Pelnelin.Ecs.System.
    /// </summary>
    public class RateUsSystem : Pelnelin.Ecs.System
    {
    }
}
