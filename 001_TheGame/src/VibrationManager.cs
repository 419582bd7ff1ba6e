using ZenreLin.Core;
using ZenreLin.Utils;
using Lofelt.NiceVibrations;
using UnityEngine;

[UnitySingleton()]
public class VibrationManager : UnitySingleton<VibrationManager>
{
	private bool hapticSupport;

	bool PlayHaptic
	{
		get
		{
			return default;
		}
	}

	/// <summary>
	/// Overrides the singleton base's hook instead of declaring Awake.
	/// </summary>
	protected override void OnAwake()
	{
	}

	public void LightImpact()
	{
	}

	public void MediumImpact()
	{
	}
}
