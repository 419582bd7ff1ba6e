using Pelnelin.Ecs;

namespace TheGame.Scripts.Save
{
    /// <summary>
    /// Declares no members; any behaviour comes only from Pelnelin.Ecs.System.
    /// </summary>
    public class SaveAndLoadSystem : Pelnelin.Ecs.System
    {
    }
}
