using BelmeLia;
using TheGame.Scripts.Services;

namespace TheGame.Scripts
{
    /// <summary>
    /// When a level has loaded, the scene manager's current level is the one on screen, however
    /// the scene was loaded, and analytics hear that it started.
    /// </summary>
    public class CustomLevelLoadingSystem : Pelnelin.Ecs.System
    {
        public override void Awake()
        {
            CustomSceneManager.EditorFixCurrentLevel();
            AnalyticsService.SendLevelStarted(CustomSceneManager.CurrentLevel);
        }
    }
}
