/*
 * Analytics events go through a static facade that fans each call out to every handler
 * ServiceProvider supplies. AnalyticsEditorHandler implements the same handler interface with
 * empty bodies. The facade builds its handler array on the first call of any method, so that call
 * (usually Load) fixes the handler set for the rest of the run. After that, each Send method
 * forwards its arguments unchanged to the handlers in array order.
 */
namespace TheGame.Scripts.Services
{
    /// <summary>
    /// Every method body is empty, so an event sent through this handler has no effect and nothing
    /// needs loading first.
    /// </summary>
    public class AnalyticsEditorHandler : IAnalyticsHandler
    {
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

        public void SendInter(string name)
        {
        }
    }
    
    

    public static class AnalyticsService
    {
        /// <summary>
        /// Null until the first call into the facade; after that it holds the same handler
        /// instances for every later event.
        /// </summary>
        private static IAnalyticsHandler[] handlers;
        /// <summary>
        /// The first read calls ServiceProvider.GetAnalyticsHandlers and caches its array. Later
        /// reads reuse it, so the handlers are constructed only once.
        /// </summary>
        private static IAnalyticsHandler[] Handlers => handlers ?? (handlers = ServiceProvider.GetAnalyticsHandlers());

        public static void Load()
        {
            // Handlers are loaded in array order. If no event has been sent before, this loop is
            // also what creates them.
            foreach (var analyticsHandler in Handlers)
                analyticsHandler.Load();
        }

        public static void SendLevelComplete(int levelNo)
        {
            foreach (var analyticsHandler in Handlers)
                analyticsHandler.SendLevelComplete(levelNo);
        }

        public static void SendLevelFailed(int levelNo)
        {
            foreach (var analyticsHandler in Handlers)
                analyticsHandler.SendLevelFailed(levelNo);
        }

        public static void SendLevelStarted(int levelNo)
        {
            foreach (var analyticsHandler in Handlers)
                analyticsHandler.SendLevelStarted(levelNo);
        }

        public static void SendTutorialEnd()
        {
            foreach (var analyticsHandler in Handlers)
                analyticsHandler.SendTutorialEnd();
        }

        public static void SendRateUsPopped()
        {
            foreach (var analyticsHandler in Handlers)
                analyticsHandler.SendRateUsPopped();
        }

        public static void SendRewardedAdImpression(string rewardedName)
        {
            foreach (var analyticsHandler in Handlers)
                analyticsHandler.SendRewardedAdImpression(rewardedName);
        }

        public static void SendRewardedSkipped(string rewardedName)
        {
            foreach (var analyticsHandler in Handlers)
                analyticsHandler.SendRewardedSkipped(rewardedName);
        }

        public static void SendRewardedCompleted(string rewardedName)
        {
            foreach (var analyticsHandler in Handlers)
                analyticsHandler.SendRewardedCompleted(rewardedName);
        }

        public static void SendInter(string interName)
        {
            foreach (var analyticsHandler in Handlers)
                analyticsHandler.SendInter(interName);
        }
        
        /// <summary>
        /// tableNo is passed through unchanged. Callers send TotalGameLevelToPelnelinLevel + 1.
        /// </summary>
        public static void SendUnlockEvent(string eventName, int tableNo, int counter)
        {
            // An exception thrown by one handler leaves this loop, so the handlers after it in the
            // array do not receive the event.
            foreach (var analyticsHandler in Handlers)
                analyticsHandler.SendUnlockEvent(eventName, tableNo, counter);
        }
        
    }
}
