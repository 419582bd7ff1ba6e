/*
 * When the restart filter has any entity, clears both completed and failed flags and reloads the
 * active scene by build index.
 */
using Pelnelin.Ecs;

namespace BelmeLia.UI.LevelFailedUI
{
	public class LevelFailedUISystem : Pelnelin.Ecs.System
	{
		public override void Update()
		{
			if (this.restartButtonFilter.Any())
			{
				this.levelState.isCompleted = false;
				this.levelState.isFailed = false;
				CustomSceneManager.RestartLevel();
			}
		}

		private readonly Pelnelin.Ecs.Filter restartButtonFilter;

		private readonly LevelState levelState;
	}
}
