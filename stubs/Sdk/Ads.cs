// Stand-ins for the ad SDKs: the Valvivel ad network (RennoNia.Advertisements) and the AppLovin
// adapter. Ads load at once, and an ad shown is reported closed, a rewarded one watched to its end.
// They count what was shown, so a test can read it.
using System;
using TheGame.Scripts.Services.Ads;

namespace RennoNia.Advertisements
{
    public class ValvivelAds
    {
        public static ValvivelAds Instance { get; } = new ValvivelAds();
        public bool initialized, interstitialLoaded, rewardedLoaded, bannerShown;
        public int interstitialsShown, rewardedShown;
        public event Action InterstitialAdClosed;
        public event Action<RLRewardedAdResult> RewardedAdClosed;

        public void InitSDK(string appKey, Action onInitialized) { initialized = true; onInitialized?.Invoke(); }
        public void LoadInterstitialAd() => interstitialLoaded = true;
        public void LoadRewardedAd(string placement) => rewardedLoaded = true;
        public bool IsInterstitialAdReady() => interstitialLoaded;
        public bool IsRewardedAdReady() => rewardedLoaded;
        public void ShowInterstitialAd()
        {
            if (!interstitialLoaded) return;
            interstitialLoaded = false;
            interstitialsShown++;
            InterstitialAdClosed?.Invoke();
        }
        public void ShowRewardedAd()
        {
            if (!rewardedLoaded) return;
            rewardedLoaded = false;
            rewardedShown++;
            RewardedAdClosed?.Invoke(RLRewardedAdResult.Finished);
        }
        public void ShowBanner() => bannerShown = true;
        public void DestroyBanner() => bannerShown = false;
    }
}

namespace TheGame.Scripts.Services.Ads
{
    /// <summary>The AppLovin ad adapter: every ad is ready, a rewarded ad is watched to its end.</summary>
    public class AppLovinAds : IAdHandler
    {
        public bool loaded, bannerShown;
        public int intersShown, rewardedShown;
        public void Load() => loaded = true;
        public bool IsShowingAd() => false;
        public void ShowInter(IAdHandler.InterClosedCallback interClosedCallback) { intersShown++; interClosedCallback?.Invoke(); }
        public void ShowRewarded(IAdHandler.RewardedCallback rewardedCallback) { rewardedShown++; rewardedCallback?.Invoke(true); }
        public void ShowBanner() => bannerShown = true;
        public void HideBanner() => bannerShown = false;
        public bool HasRewarded() => loaded;
        public bool HasInter() => loaded;
    }
}
