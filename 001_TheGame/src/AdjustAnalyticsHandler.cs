using Adjust;
using UnityEngine;

/// <summary>
/// Adjust implementation of IAnalyticsHandler; callers go through the interface, so these members
/// must keep the interface's exact signatures.
/// </summary>
public class AdjustAnalyticsHandler : TheGame.Scripts.Services.IAnalyticsHandler
{
    private const string AppToken = "YOUR_ADJUST_APP_TOKEN";

    public void Load()
    {
    }

    public void SendLevelComplete(int levelNo)
    {
    }

    public void SendLevelFailed(int levelNo)
    {
    }

    public void SendLevelStarted(int levelNo)
    {
    }

    public void SendTutorialEnd()
    {
    }

    public void SendUnlockEvent(string eventName, int tableNo, int counter)
    {
    }

    public void SendRateUsPopped()
    {
    }

    public void SendRewardedAdImpression(string rewardedName)
    {
    }

    public void SendRewardedSkipped(string rewardedName)
    {
    }

    public void SendRewardedCompleted(string rewardedName)
    {
    }

    public void SendInter(string interName)
    {
    }

    /// <summary>
    /// Overload for interstitial events sent without a name.
    /// </summary>
    public void SendInter()
    {
    }
}
