using Pelnelin.Ecs;
using Pelnelin.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace BelmeLia.UI
{
	public class PauseUISystem : Pelnelin.Ecs.System
	{
		public override void PreAwake()
		{
			ComponentPool<SettingsToggleComp> componentPool = base.World.GetComponentPool<SettingsToggleComp>();
			// Plain assignment copies the whole component, so references like image and sprites
			// survive the copy.
			componentPool.assignConstructorCustom = delegate(ref SettingsToggleComp target, SettingsToggleComp value)
			{
				target = value;
			};
		}

		public override void Update()
		{
			// The using block disposes the iterator, ending the filter pass even if a body throws.
			using (this.pauseClickedFilter.Iterator)
			{
				while (this.pauseClickedFilter.Next())
				{
					Entity entity = this.pauseClickedFilter.Current();
					PauseButtonComp component = entity.GetComponent<PauseButtonComp>();
					// The button graphic is hidden while the pause state is checked and shown
					// again on the next click.
					component.isChecked = !component.isChecked;
					component.button.targetGraphic.enabled = !component.isChecked;
				}
			}
			using (this.settingChangedFilter.Iterator)
			{
				while (this.settingChangedFilter.Next())
				{
					SettingsToggleComp settingsToggleComp = this.settingChangedFilter.Current();
					// Flags are checked in order, so a toggle marked as several kinds changes only
					// the first.
					if (settingsToggleComp.isSound)
					{
						// Each toggle is saved immediately so a closed app keeps the change.
						PlayerData.SoundOn = !PlayerData.SoundOn;
						PlayerData.Save();
						// Sprite follows the stored value just read back, not the local flip.
						settingsToggleComp.image.sprite = (PlayerData.SoundOn ? settingsToggleComp.spriteOn : settingsToggleComp.spriteOff);
					}
					else if (settingsToggleComp.isMusic)
					{
						PlayerData.MusicOn = !PlayerData.MusicOn;
						PlayerData.Save();
						settingsToggleComp.image.sprite = (PlayerData.MusicOn ? settingsToggleComp.spriteOn : settingsToggleComp.spriteOff);
					}
					else if (settingsToggleComp.isVibration)
					{
						PlayerData.VibrationOn = !PlayerData.VibrationOn;
						PlayerData.Save();
						settingsToggleComp.image.sprite = (PlayerData.VibrationOn ? settingsToggleComp.spriteOn : settingsToggleComp.spriteOff);
					}
				}
			}
		}

		private readonly Pelnelin.Ecs.Filter<PauseButtonComp> pauseClickedFilter;

		private readonly Pelnelin.Ecs.Filter<SettingsToggleComp> settingChangedFilter;
	}
}
