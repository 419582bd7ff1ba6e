/*
 * Completes every ad request at once without showing anything. Inter callbacks run immediately,
 * yet HasRewarded and HasInter still report no ad as ready.
 */
namespace TheGame.Scripts.Services.Ads
{
    public class CPITestAdHandler : IAdHandler
    {
        public void Load()
        {
        }

        public bool IsShowingAd() { return false; }

        public void ShowInter(IAdHandler.InterClosedCallback interClosedCallback)
        {
            interClosedCallback?.Invoke();
        }

        public void ShowRewarded(IAdHandler.RewardedCallback rewardedCallback)
        {
            // Reporting true makes AdService count a watched ad and reset the inter timer.
            rewardedCallback?.Invoke(true);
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
