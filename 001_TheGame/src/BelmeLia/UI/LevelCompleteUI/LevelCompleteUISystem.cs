/*
 * When the continue filter has any entity, clears the completed flag and loads the next level,
 * wrapping past the last.
 */
using Pelnelin.Ecs;

namespace BelmeLia.UI.LevelCompleteUI
{
	public class LevelCompleteUISystem : Pelnelin.Ecs.System
	{
		public override void Update()
		{
			if (this.continueButtonFilter.Any())
			{
				levelState.isCompleted = false;
				CustomSceneManager.LoadNextLevel();
			}
		}

		private readonly Pelnelin.Ecs.Filter continueButtonFilter;

		private readonly LevelState levelState;
	}
}
