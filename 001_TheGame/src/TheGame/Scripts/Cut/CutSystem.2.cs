using Pelnelin.Ecs;

namespace TheGame.Scripts.Cut
{
    /// <summary>
    /// Declares no members; any behaviour comes only from Pelnelin.Ecs.System.
    /// </summary>
    public class CutSystem : Pelnelin.Ecs.System
    {
    }
}
