using ElephantSDK;
using TheGame.Scripts.Services;

/// <summary>Hands each game event to Elephant, with its level (0 where an event has none).</summary>
// Token: 0x02000012 RID: 18
public class ElephantAnalyticsHandler : IAnalyticsHandler
{
	// Token: 0x0600003B RID: 59 RVA: 0x00E85BEC File Offset: 0x00E85BEC
	public void Load()
	{
		Elephant.Init();
	}

	// Token: 0x0600003C RID: 60 RVA: 0x00E85BF0 File Offset: 0x00E85BF0
	public void SendLevelComplete(int levelNo)
	{
		Elephant.Event("level_complete", levelNo);
	}

	// Token: 0x0600003D RID: 61 RVA: 0x00E85C68 File Offset: 0x00E85C68
	public void SendLevelFailed(int levelNo)
	{
		Elephant.Event("level_failed", levelNo);
	}

	// Token: 0x0600003E RID: 62 RVA: 0x00E85CE0 File Offset: 0x00E85CE0
	public void SendLevelStarted(int levelNo)
	{
		Elephant.Event("level_start", levelNo);
	}

	// Token: 0x0600003F RID: 63 RVA: 0x00E85D58 File Offset: 0x00E85D58
	public void SendTutorialEnd()
	{
		Elephant.Event("tutorial_end", 0);
	}

	// Token: 0x06000040 RID: 64 RVA: 0x00E85E88 File Offset: 0x00E85E88
	public void SendUnlockEvent(string eventName, int tableNo, int counter)
	{
		Elephant.Event("unlock_" + eventName + "_" + counter, tableNo);
	}

	// Token: 0x06000041 RID: 65 RVA: 0x00E86034 File Offset: 0x00E86034
	public void SendRateUsPopped()
	{
		Elephant.Event("rate_us_popped", 0);
	}

	// Token: 0x06000042 RID: 66 RVA: 0x00E86164 File Offset: 0x00E86164
	public void SendRewardedAdImpression(string rewardedName)
	{
		Elephant.Event("rewarded_impression_" + rewardedName, 0);
	}

	// Token: 0x06000043 RID: 67 RVA: 0x00E862CC File Offset: 0x00E862CC
	public void SendRewardedSkipped(string rewardedName)
	{
		Elephant.Event("rewarded_skipped_" + rewardedName, 0);
	}

	// Token: 0x06000044 RID: 68 RVA: 0x00E86434 File Offset: 0x00E86434
	public void SendRewardedCompleted(string rewardedName)
	{
		Elephant.Event("rewarded_completed_" + rewardedName, 0);
	}

	// Token: 0x06000045 RID: 69 RVA: 0x00E8659C File Offset: 0x00E8659C
	public void SendInter(string interName)
	{
		Elephant.Event("inter_" + interName, 0);
	}
}
