using Pelnelin.SelsaNex.UI.Events;
using Pelnelin.Ecs;
using Pelnelin.Extensions;

namespace BelmeLia.UI.LevelCompleteUI
{
	public class LevelCompleteUISystem : Pelnelin.Ecs.System
	{
		public override void Update()
		{
			// Several clicks in one frame still load only one level.
			if (this.continueButtonFilter.Any())
			{
				CustomSceneManager.LoadNextLevel();
			}
		}

		private readonly Pelnelin.Ecs.Filter continueButtonFilter;
	}
}
