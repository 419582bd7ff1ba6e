using ZenreLin.Core;
using BelmeLia;
using Lofelt.NiceVibrations;
using UnityEngine;

[UnitySingleton()]
public class VibrationManager : UnitySingleton<VibrationManager>
{
	private bool hapticSupport;

	/// <summary>Haptics play only on a device that has them, and while the player has vibration on.</summary>
	bool PlayHaptic
	{
		get
		{
			return hapticSupport && PlayerData.VibrationOn;
		}
	}

	/// <summary>
	/// Overrides the singleton base's hook instead of declaring Awake.
	/// </summary>
	protected override void OnAwake()
	{
		hapticSupport = Application.isMobilePlatform;
	}

	public void LightImpact()
	{
		if (PlayHaptic) HapticPatterns.PlayPreset(HapticPatterns.PresetType.LightImpact);
	}

	public void MediumImpact()
	{
		if (PlayHaptic) HapticPatterns.PlayPreset(HapticPatterns.PresetType.MediumImpact);
	}
}
