using Pelnelin.Ecs;

namespace TheGame.Scripts.Customer
{
    /// <summary>
    /// Declares no members; any behaviour comes only from Pelnelin.Ecs.System.
    /// </summary>
    public class CustomerSystem : Pelnelin.Ecs.System
    {
    }
}
