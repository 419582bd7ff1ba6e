using Pelnelin.Ecs;
using UnityEngine;

namespace BelmeLia.UI.StartUI
{
	public class StartUISystem : Pelnelin.Ecs.System
	{
		/// <summary>A level with a start screen shows it first; the level waits in the Start state.</summary>
		public override void Awake()
		{
			if (prefabReferences.startUI != null)
				startUI = Object.Instantiate(prefabReferences.startUI);
		}

		/// <summary>
		/// Its continue button starts the level loaded by CustomSceneManager (the player's level):
		/// the start screen goes and play begins.
		/// </summary>
		public override void Update()
		{
			if (!this.continueButtonClicked.Any())
				return;
			if (startUI != null)
				Object.Destroy(startUI);
			levelState.State = LevelController.States.Game;
		}

		private GameObject startUI;

		private readonly LevelState levelState;

		private readonly Pelnelin.Ecs.Filter continueButtonClicked;

		private readonly PrefabReferences prefabReferences;
	}
}
