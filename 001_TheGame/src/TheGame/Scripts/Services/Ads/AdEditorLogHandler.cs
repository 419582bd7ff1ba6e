/*
 * No-op ad handler that AdService chooses when enableAds is off. It shows nothing and reports no
 * ad as ready or showing.
 */
namespace TheGame.Scripts.Services.Ads
{
    public class AdEditorLogHandler : IAdHandler
    {
        public void Load()
        {
        }

        public bool IsShowingAd() { return false; }

        /// <summary>
        /// Neither Show method invokes its callback, so a caller waiting on one gets no reply.
        /// </summary>
        public void ShowInter(IAdHandler.InterClosedCallback interClosedCallback)
        {
        }

        public void ShowRewarded(IAdHandler.RewardedCallback rewardedCallback)
        {
        }

        public void ShowBanner()
        {
        }

        public void HideBanner()
        {
        }

        public bool HasRewarded() { return false; }

        public bool HasInter() { return false; }
    }
}
