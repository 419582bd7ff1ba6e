/*
 * Contract for an analytics service. It loads, then reports level start, completion and failure by
 * level number, tutorial end, and unlocks with a table number and counter. It also reports a
 * rate-us popup and rewarded and interstitial ad events by name.
 */
namespace TheGame.Scripts.Services
{
    public interface IAnalyticsHandler
    {
        public void Load();
        public void SendLevelComplete(int levelNo);
        public void SendLevelFailed(int levelNo);
        public void SendLevelStarted(int levelNo);
        public void SendTutorialEnd();
        public void SendUnlockEvent(string eventName, int tableNo, int counter);
        public void SendRateUsPopped();

        public void SendRewardedAdImpression(string rewardedName);
        public void SendRewardedSkipped(string rewardedName);
        public void SendRewardedCompleted(string rewardedName);
        public void SendInter(string interName);

    }
}
