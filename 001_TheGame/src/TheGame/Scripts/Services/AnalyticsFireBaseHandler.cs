/*
 * Sends the game's analytics calls to Firebase Analytics, one event per call. Level events carry
 * the number as a "level" parameter, ad events carry the placement name, and the tutorial and
 * rate-us events carry none. Values go through as given.
 */
using Firebase.Analytics;

namespace TheGame.Scripts.Services
{
    /// <summary>Hands each game event to Firebase Analytics, with its level or name as the parameter.</summary>
    public class AnalyticsFireBaseHandler : IAnalyticsHandler
    {
        /// <summary>
        /// Nothing to set up here; each send below logs directly.
        /// </summary>
        public void Load()
        {
        }

        public void SendLevelComplete(int levelNo) => FirebaseAnalytics.LogEvent("level_complete", "level", levelNo);

        public void SendLevelFailed(int levelNo) => FirebaseAnalytics.LogEvent("level_failed", "level", levelNo);

        public void SendLevelStarted(int levelNo) => FirebaseAnalytics.LogEvent("level_start", "level", levelNo);

        public void SendTutorialEnd() => FirebaseAnalytics.LogEvent("tutorial_end");

        /// <summary>
        /// The event name is built from the arguments: eventName "shop" and tableNo 2 give
        /// "unlock_shop_2", with counter as its parameter.
        /// </summary>
        public void SendUnlockEvent(string eventName, int tableNo, int counter) => FirebaseAnalytics.LogEvent("unlock_" + eventName + "_" + tableNo, "counter", counter);

        public void SendRateUsPopped() => FirebaseAnalytics.LogEvent("rate_us_popped");

        public void SendRewardedAdImpression(string rewardedName) => FirebaseAnalytics.LogEvent("rewarded_impression", "placement", rewardedName);

        public void SendRewardedSkipped(string rewardedName) => FirebaseAnalytics.LogEvent("rewarded_skipped", "placement", rewardedName);

        public void SendRewardedCompleted(string rewardedName) => FirebaseAnalytics.LogEvent("rewarded_completed", "placement", rewardedName);

        public void SendInter(string interName) => FirebaseAnalytics.LogEvent("inter", "placement", interName);
    }
}
