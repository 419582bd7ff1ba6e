/*
 * Contract for an ad service: loading, showing interstitial, rewarded and banner ads, and asking
 * whether ads are available. A rewarded ad reports through a callback whether it was watched, and
 * an interstitial reports its closing through another callback.
 */
namespace TheGame.Scripts.Services.Ads
{
    public interface IAdHandler
    {
        
        public delegate void RewardedCallback(bool watched);
        public delegate void InterClosedCallback();
        
        public void Load();

        public bool IsShowingAd();
        public void ShowInter(InterClosedCallback interClosedCallback);

        public void ShowRewarded(RewardedCallback rewardedCallback);

        public void ShowBanner();
        
        public void HideBanner();
        
        public bool HasRewarded();
        
        public bool HasInter();
        
    }
}
