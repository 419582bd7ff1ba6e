using Pelnelin.Ecs;

namespace TheGame.Scripts.AI
{
    /// <summary>
    /// Declares no members; any behaviour comes only from Pelnelin.Ecs.System.
    /// </summary>
    public class SimpleDishAISystem : Pelnelin.Ecs.System
    {
    }
}
