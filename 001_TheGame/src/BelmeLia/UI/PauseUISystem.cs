/*
 * Runs the pause button and the settings toggles. PreAwake makes the toggle component pool assign
 * values whole. Awake colours every toggle icon from the stored settings. Each Update, a clicked
 * pause button flips pause, shows or hides the menu and tint, adds or removes OpenedComp and sets
 * the level state; a clicked toggle flips its setting in PlayerData, saves it and recolours its
 * icon.
 */
using Pelnelin.Ecs;
using Pelnelin.SelsaNex.UI.Events;

namespace BelmeLia.UI
{
	public class PauseUISystem : Pelnelin.Ecs.System
	{
		public override void PreAwake()
		{
			ComponentPool<SettingsToggleComp> componentPool = base.World.GetComponentPool<SettingsToggleComp>();
			// Assigning a toggle component stores the given value into the pool slot unchanged.
			componentPool.assignConstructorCustom = delegate(ref SettingsToggleComp target, SettingsToggleComp value)
			{
				target = value;
			};
		}

		public override void Update()
		{
			pauseClickedFilter.ForEach((Entity entity, ref PauseButtonComp component) =>
			{
				// Only an entity that also has a ButtonClickedEvent reacts.
				if (!entity.HasComponent<ButtonClickedEvent>())
					return;
				// A click pauses the level, showing the pause menu over a tint; the next click
				// resumes it.
				component.paused = !component.paused;
				component.pauseMenuContainer.gameObject.SetActive(component.paused);
				component.tintImage.enabled = component.paused;
				if (component.paused) entity.AddComponent<OpenedComp>();
				else entity.DelComponent<OpenedComp>();
				// levelState follows the flag, so InGameUISystem keeps the pause button shown in
				// both states.
				levelState.State = component.paused ? LevelController.States.Paused : LevelController.States.Game;
			});
			settingChangedFilter.ForEach((Entity entity, ref SettingsToggleComp settingsToggleComp) =>
			{
				if (!entity.HasComponent<ButtonClickedEvent>())
					return;
				// Any type other than Sound or Music toggles vibration.
				if (settingsToggleComp.type == SettingsToggleComp.SettingsType.Sound)
					PlayerData.SoundOn = !PlayerData.SoundOn;
				else if (settingsToggleComp.type == SettingsToggleComp.SettingsType.Music)
					PlayerData.MusicOn = !PlayerData.MusicOn;
				else
					PlayerData.VibrationOn = !PlayerData.VibrationOn;
				// The flipped value is saved before the icon is redrawn from PlayerData.
				PlayerData.Save();
				ShowSetting(ref settingsToggleComp);
			});
		}

		public override void Awake()
		{
			settingChangedFilter.ForEach((ref SettingsToggleComp settingsToggleComp) => ShowSetting(ref settingsToggleComp));
		}

		/// <summary>The icon's colour follows the stored value just read back, not the local flip.</summary>
		private static void ShowSetting(ref SettingsToggleComp settingsToggleComp)
		{
			var on = settingsToggleComp.type == SettingsToggleComp.SettingsType.Sound ? PlayerData.SoundOn
				: settingsToggleComp.type == SettingsToggleComp.SettingsType.Music ? PlayerData.MusicOn : PlayerData.VibrationOn;
			settingsToggleComp.icon.color = on ? settingsToggleComp.enabledColor : settingsToggleComp.disabledColor;
		}

		private readonly LevelState levelState;

		private readonly Pelnelin.Ecs.Filter<PauseButtonComp> pauseClickedFilter;

		private readonly Pelnelin.Ecs.Filter<SettingsToggleComp> settingChangedFilter;
	}
}
