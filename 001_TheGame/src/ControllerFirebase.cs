using Firebase.Analytics;
using Firebase.RemoteConfig;
using TheGame.Scripts;
using UnityEngine;

public class ControllerFirebase : MonoBehaviour
{
	/// <summary>The remote config falls back to the game's defaults until the server's values arrive.</summary>
	private void Awake()
	{
		Instance = this;
		FirebaseRemoteConfig.DefaultInstance.SetDefaults(RemoteConfigWrapper.Defaults);
	}

	private void OnImpressionTrackedEvent(IronSourceImpressionData impressionData)
	{
		FirebaseAnalytics.LogEvent("ad_impression", "ad_network", impressionData.adNetwork);
	}

	public static ControllerFirebase Instance;
}
