using com.adjust.sdk;

/// <summary>
/// Adjust implementation of IAnalyticsHandler; callers go through the interface, so these members
/// must keep the interface's exact signatures. Hands each game event to Adjust, named by the event,
/// with its level or name as a callback parameter.
/// </summary>
public class AdjustAnalyticsHandler : TheGame.Scripts.Services.IAnalyticsHandler
{
    private const string AppToken = "YOUR_ADJUST_APP_TOKEN";

    private static void Track(string eventName, string key = null, string value = null)
    {
        var adjustEvent = new AdjustEvent(eventName);
        if (key != null) adjustEvent.addCallbackParameter(key, value);
        Adjust.trackEvent(adjustEvent);
    }

    public void Load()
    {
        Adjust.start(new AdjustConfig(AppToken, AdjustEnvironment.Production));
    }

    public void SendLevelComplete(int levelNo)
    {
        Track("level_complete", "level", levelNo.ToString());
    }

    public void SendLevelFailed(int levelNo)
    {
        Track("level_failed", "level", levelNo.ToString());
    }

    public void SendLevelStarted(int levelNo)
    {
        Track("level_start", "level", levelNo.ToString());
    }

    public void SendTutorialEnd()
    {
        Track("tutorial_end");
    }

    public void SendUnlockEvent(string eventName, int tableNo, int counter)
    {
        Track("unlock_" + eventName + "_" + tableNo, "counter", counter.ToString());
    }

    public void SendRateUsPopped()
    {
        Track("rate_us_popped");
    }

    public void SendRewardedAdImpression(string rewardedName)
    {
        Track("rewarded_impression", "placement", rewardedName);
    }

    public void SendRewardedSkipped(string rewardedName)
    {
        Track("rewarded_skipped", "placement", rewardedName);
    }

    public void SendRewardedCompleted(string rewardedName)
    {
        Track("rewarded_completed", "placement", rewardedName);
    }

    public void SendInter(string interName)
    {
        Track("inter", "placement", interName);
    }

    /// <summary>
    /// Overload for interstitial events sent without a name.
    /// </summary>
    public void SendInter()
    {
        Track("inter");
    }
}
