using BelmeLia;
using ZenreLin;
using TheGame.Scripts.TestMode;
using UnityEngine;

namespace TheGame.Scripts.Services.Ads
{
    public static class AdService
    {
        public static IAdHandler handler;

        public static IAdHandler Handler => handler;

        /// <summary>
        /// Load must run before any other member, because they all dereference handler without a
        /// null check. With enableAds on, the ad network's handler is chosen; otherwise the no-op
        /// handler.
        /// </summary>
        public static void Load()
        {
            if (!EditorLog.Instance.enableAds)
            {
                handler = new AdEditorLogHandler();
                handler.Load();
                return;
            }

            handler = ServiceProvider.GetAdHandler();
            handler.Load();
            Debug.Log("call googleservice");
            ShowBanner();
        }

        public static bool IsShowingAd()
        {
            return handler.IsShowingAd();
        }

        /// <summary>
        /// When enableInter is off, the handler is skipped and interClosedCallback is never
        /// invoked. An inter shown is sent to analytics under its name once it closes.
        /// </summary>
        public static void ShowInter(IAdHandler.InterClosedCallback interClosedCallback, string name)
        {
            if (EditorLog.Instance.enableInter)
            {
                handler.ShowInter(() =>
                {
                    AnalyticsService.SendInter(name);
                    interClosedCallback?.Invoke();
                });
            }
        }

        public static void ShowRewarded(IAdHandler.RewardedCallback rewardedCallback, string name)
        {
            if (EditorLog.Instance.enableRewarded)
            {
                Debug.Log("show Reward click " + name);
                // The caller's callback runs before the watched-ad counter grows, and the counter
                // only grows when watched is true.
                handler.ShowRewarded((watched) =>
                {
                    Debug.Log(name + " watched: " + watched);
                    rewardedCallback?.Invoke(watched);
                    if (watched)
                    {
                        TestStats.instance.nRewarded++;
                        Other.InterSystem.resetInterTimer = true;
                        AnalyticsService.SendRewardedAdImpression(name);
                    }
                    else
                        AnalyticsService.SendRewardedSkipped(name);
                });
            }
        }

        public static void ShowBanner()
        {
            // After RemoveAds the banner stays suppressed, also after a restart (PlayerData.AdsRemoved).
            if (EditorLog.Instance.enableBanner && !PlayerData.AdsRemoved)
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
            PlayerData.AdsRemoved = true;
            Debug.Log("Remove Ads");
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
