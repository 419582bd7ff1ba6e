/*
 * Shows the current level number in every level-number text once at Awake, and each frame shows or
 * hides each pause button from the level state in levelState.
 */
using Pelnelin.SelsaNex.UI;
using Pelnelin.Ecs;
using TheGame.Scripts.Localization;
using UnityEngine;

namespace BelmeLia.UI
{
	public class InGameUISystem : Pelnelin.Ecs.System
	{
		/// <summary>The level number text shows the level being played.</summary>
		public override void Awake()
		{
			// The localized "level_no" text gets the level number filled in, so level 3 passes
			// "3".
			var text = LocalizationManager.GetText("level_no", new[] { CustomSceneManager.CurrentLevel.ToString() });
			levelNoTextFilter.ForEach((ref TextComp textComp) =>
			{
				// The component may carry any of three text kinds; each present one gets the same
				// string and null ones are skipped.
				if (textComp.text != null) textComp.text.text = text;
				if (textComp.tmProText != null) textComp.tmProText.text = text;
				if (textComp.tmProUIText != null) textComp.tmProUIText.text = text;
			});
		}

		/// <summary>The pause button shows only while the level is played or paused.</summary>
		public override void Update()
		{
			var playing = levelState.State == LevelController.States.Game || levelState.State == LevelController.States.Paused;
			pauseButtonFilter.ForEach((Entity entity, ref PauseButtonComp pauseButtonComp) =>
			{
				var button = entity.GetComponent<Pelnelin.SelsaNex.Components.TransformComp>().transform.gameObject;
				// SetActive is called only when the wanted state differs.
				if (button.activeSelf != playing) button.SetActive(playing);
			});
		}

		private readonly LevelState levelState;

		private readonly Pelnelin.Ecs.Filter<PauseButtonComp> pauseButtonFilter;

		private readonly Pelnelin.Ecs.Filter<TextComp> levelNoTextFilter;
	}
}
