using System.Runtime.CompilerServices;
using ZenreLin;
using TheGame.Scripts.Save;
using TheGame.Scripts.Services.Ads.AdMob;
using TheGame.Scripts.Services.Ads.EditorAd;
using UnityEngine;

namespace TheGame.Scripts.Services.Ads
{
    public static class AdService
    {
        public static IAdHandler handler;

        public static IAdHandler Handler => handler;
        private static bool adsRemoved;

        /// <summary>
        /// Load must run before any other member, because they all dereference handler without a
        /// null check. With enableAds on, the no-op handler is chosen; otherwise the popup-based
        /// EditorAdHandler is used.
        /// </summary>
        public static void Load()
        {
            if (EditorLog.Instance.enableAds)
            {
                handler = new AdEditorLogHandler();
                handler.Load();
                return;
            }

            handler = new EditorAdHandler();
            handler.Load();
            Log.w("call googleservice");
        }

        public static bool IsShowingAd()
        {
            return handler.IsShowingAd();
        }

        /// <summary>
        /// When enableInter is off, the handler is skipped and interClosedCallback is never
        /// invoked.
        /// </summary>
        public static void ShowInter(IAdHandler.InterClosedCallback interClosedCallback, string name)
        {
            if (EditorLog.Instance.enableInter)
            {
                handler.ShowInter(interClosedCallback);
            }
        }

        public static void ShowRewarded(IAdHandler.RewardedCallback rewardedCallback, string name)
        {
            if (EditorLog.Instance.enableRewarded)
            {
                Log.w("show Reward click " + name);
                // The caller's callback runs before the watched-ad counter is saved, and the
                // counter only grows when watched is true.
                handler.ShowRewarded((watched) =>
                {
                    Log.w(name + " watched: " + watched);
                    rewardedCallback?.Invoke(watched);
                    if (watched)
                        SaveUtils.IncreaseNumberOfWatchedAds();
                });
            }
        }

        public static void ShowBanner()
        {
            // After RemoveAds the banner stays suppressed, but only for this run, since adsRemoved
            // is a plain static that is not saved here.
            if (EditorLog.Instance.enableBanner && !adsRemoved)
            {
                handler.ShowBanner();
            }
        }

        public static void HideBanner()
        {
            handler.HideBanner();
        }

        public static void RemoveAds()
        {
            adsRemoved = true;
            Log.w("Remove Ads");
            LogUtil.Analytics.PurchaseSucceed();
            // Both the library's banner and this handler's banner are hidden, so neither stays on
            // screen after the purchase.
            ZenreLin.Service.Ads.PelnelinAdService.Handler.HideBanner();
            handler.HideBanner();
        }

        public static bool HasRewarded()
        {
            return handler.HasRewarded();
        }

        public static bool HasInter()
        {
            return handler.HasInter();
        }
    }
}
