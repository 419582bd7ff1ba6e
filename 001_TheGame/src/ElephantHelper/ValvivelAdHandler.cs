/*
 * Wraps the ValvivelAds singleton behind IAdHandler. Load starts SDK initialization, and the first
 * rewarded and interstitial ads are requested only in the init callback. The Show methods store
 * the caller's callback and ask the SDK to display an ad. The matching close handler then takes
 * that callback, requests the next ad and invokes it.
 */
using TheGame.Scripts.Services.Ads;
using RennoNia.Advertisements;
namespace ElephantHelper {
    /// <summary>
    /// Adapts IAdHandler to ValvivelAds. Each ad type holds one pending close callback, so a second
    /// Show before a close replaces the first callback.
    /// </summary>
    public class ValvivelAdHandler : IAdHandler {
        private const string AppKey = "YOUR_APP_KEY";
        private bool initialized;
        private IAdHandler.InterClosedCallback onInterClosed;
        private IAdHandler.RewardedCallback onRewardedClosed;
        public void Load() {
            ValvivelAds.Instance.InitSDK(AppKey, OnSDKInit);
        }
        /// <summary>
        /// Runs as the init callback, so the close handlers are not subscribed until the SDK
        /// reports initialization.
        /// </summary>
        private void OnSDKInit() {
            ValvivelAds.Instance.LoadRewardedAd("");
            ValvivelAds.Instance.LoadInterstitialAd();
            ValvivelAds.Instance.RewardedAdClosed += OnRewardedClosed;
            ValvivelAds.Instance.InterstitialAdClosed += OnInterClosed;
        }
        private void OnRewardedClosed(RLRewardedAdResult rlRewardedAdResult) {
            if (this.onRewardedClosed != null) {
                // The field is cleared before the callback runs. A repeated close event then finds
                // null and does nothing, and a callback that calls ShowRewarded again keeps the
                // new callback it stores.
                var callback = this.onRewardedClosed;
                this.onRewardedClosed = null;
                ValvivelAds.Instance.LoadRewardedAd("");
                // Only a Finished result reports true; any other result reports false.
                callback(rlRewardedAdResult == RLRewardedAdResult.Finished);
            }
        }
        private void OnInterClosed() {
            if (this.onInterClosed != null) {
                var callback = this.onInterClosed;
                this.onInterClosed = null;
                // The next interstitial is requested before the caller's callback runs.
                ValvivelAds.Instance.LoadInterstitialAd();
                callback();
            }
        }
        public bool IsShowingAd() {
            return false;
        }
        public void ShowInter(IAdHandler.InterClosedCallback interClosedCallback) {
            this.onInterClosed = interClosedCallback;
            ValvivelAds.Instance.ShowInterstitialAd();
        }
        public void ShowRewarded(IAdHandler.RewardedCallback rewardedCallback) {
            this.onRewardedClosed = rewardedCallback;
            ValvivelAds.Instance.ShowRewardedAd();
        }
        public void ShowBanner() {
            ValvivelAds.Instance.ShowBanner();
        }
        public void HideBanner() {
            ValvivelAds.Instance.DestroyBanner();
        }
        public bool HasRewarded() {
            return ValvivelAds.Instance.IsRewardedAdReady();
        }
        public bool HasInter() {
            return ValvivelAds.Instance.IsInterstitialAdReady();
        }
    }
}
