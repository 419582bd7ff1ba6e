using Pelnelin.Ecs;

namespace TheGame.Scripts
{
    /// <summary>
    /// Placeholder system with no behaviour; Awake does nothing.
    /// </summary>
    public class CustomLevelLoadingSystem : Pelnelin.Ecs.System
    {
        public override void Awake()
        {
        }
    }
}
