using Firebase.Analytics;
using Firebase.RemoteConfig;
using TheGame.Scripts;
using UnityEngine;

// Token: 0x02000013 RID: 19
public class ControllerFirebase : MonoBehaviour
{
	// Token: 0x06000047 RID: 71 RVA: 0x005411E4 File Offset: 0x005411E4
	/// <summary>The remote config falls back to the game's defaults until the server's values arrive.</summary>
	private void Awake()
	{
		Instance = this;
		FirebaseRemoteConfig.DefaultInstance.SetDefaults(RemoteConfigWrapper.Defaults);
	}

	// Token: 0x06000048 RID: 72 RVA: 0x0054154C File Offset: 0x0054154C
	private void OnImpressionTrackedEvent(IronSourceImpressionData impressionData)
	{
		FirebaseAnalytics.LogEvent("ad_impression", "ad_network", impressionData.adNetwork);
	}

	// Token: 0x040000BE RID: 190
	public static ControllerFirebase Instance;
}
