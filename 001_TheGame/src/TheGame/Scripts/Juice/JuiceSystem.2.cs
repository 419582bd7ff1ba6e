using Pelnelin.Ecs;

namespace TheGame.Scripts.Juice
{
    /// <summary>
    /// Declares no members; any behaviour comes only from Pelnelin.Ecs.System.
    /// </summary>
    public class JuiceSystem : Pelnelin.Ecs.System
    {
    }
}
