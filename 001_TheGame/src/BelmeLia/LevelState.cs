using Pelnelin.Ecs;

namespace BelmeLia
{
    /// <summary>
    /// How the level stands: the state its systems run in (LevelController.States) and whether it
    /// has ended. LevelController registers it for the systems.
    /// </summary>
    public class LevelState
    {
        private readonly SystemManager manager;
        public bool isCompleted;
        public bool isFailed;

        public LevelState(SystemManager manager)
        {
            this.manager = manager;
        }

        public int State
        {
            get => manager.state;
            set => manager.state = value;
        }
    }
}
