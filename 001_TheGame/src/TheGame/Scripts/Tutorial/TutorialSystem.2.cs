using Pelnelin.Ecs;

namespace TheGame.Scripts.Tutorial
{
    /// <summary>
    /// Declares no members; any behaviour comes only from Pelnelin.Ecs.System.
    /// </summary>
    public class TutorialSystem : Pelnelin.Ecs.System
    {
    }
}
