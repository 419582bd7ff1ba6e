using ElephantSDK;
using TheGame.Scripts.Services;

/// <summary>Hands each game event to Elephant, with its level (0 where an event has none).</summary>
public class ElephantAnalyticsHandler : IAnalyticsHandler
{
	public void Load()
	{
		Elephant.Init();
	}

	public void SendLevelComplete(int levelNo)
	{
		Elephant.Event("level_complete", levelNo);
	}

	public void SendLevelFailed(int levelNo)
	{
		Elephant.Event("level_failed", levelNo);
	}

	public void SendLevelStarted(int levelNo)
	{
		Elephant.Event("level_start", levelNo);
	}

	public void SendTutorialEnd()
	{
		Elephant.Event("tutorial_end", 0);
	}

	public void SendUnlockEvent(string eventName, int tableNo, int counter)
	{
		Elephant.Event("unlock_" + eventName + "_" + counter, tableNo);
	}

	public void SendRateUsPopped()
	{
		Elephant.Event("rate_us_popped", 0);
	}

	public void SendRewardedAdImpression(string rewardedName)
	{
		Elephant.Event("rewarded_impression_" + rewardedName, 0);
	}

	public void SendRewardedSkipped(string rewardedName)
	{
		Elephant.Event("rewarded_skipped_" + rewardedName, 0);
	}

	public void SendRewardedCompleted(string rewardedName)
	{
		Elephant.Event("rewarded_completed_" + rewardedName, 0);
	}

	public void SendInter(string interName)
	{
		Elephant.Event("inter_" + interName, 0);
	}
}
