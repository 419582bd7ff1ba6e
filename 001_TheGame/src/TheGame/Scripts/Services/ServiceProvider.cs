using TheGame.Scripts.Services.Ads;

namespace TheGame.Scripts.Services
{
    public static class ServiceProvider
    {
        /// <summary>
        /// Returns a new array on each call. AnalyticsService asks only once and keeps it.
        /// </summary>
        public static IAnalyticsHandler[] GetAnalyticsHandlers()
        {
            return new IAnalyticsHandler[] { new AnalyticsFireBaseHandler(), new AdjustAnalyticsHandler(), new ElephantAnalyticsHandler() };
        }

        public static IAdHandler GetAdHandler()
        {
           return new AppLovinAds();
        }

        /// <summary>
        /// Loading the analytics service is the first thing that builds its handlers, when nothing
        /// has sent an event yet; the ad service picks its handler.
        /// </summary>
        public static void LoadServices()
        {
            AnalyticsService.Load();
            AdService.Load();
        }
    }
}
