/*
 * Each test starts the player, advances the simulated clock with EngineHost.Run, and then reads
 * what was recorded: the AppLovinAds counters and banner flag, and the event lists the analytics
 * classes keep. TestStats counters are read at the start and compared as differences, so a test
 * still holds when earlier tests have already shown ads.
 */
using BelmeLia;
using Firebase.Analytics;
using Google.Play.Review;
using TheGame.Scripts.Services.Ads;
using TheGame.Scripts.TestMode;
using UnityEngine;
using Xunit;

namespace TheGame.Tests
{
    /// <summary>The level's ads through AdService and the ad network's stand-in, with the remote config's default delays.</summary>
    public class AdsTests : PlayerTestBase
    {
        readonly AppLovinAds ads;

        public AdsTests()
        {
            StartTests.StartPlayer();
            // The cast throws InvalidCastException if StartPlayer set up any other handler.
            ads = (AppLovinAds)AdService.Handler;
        }

        [Fact]
        public void InterShowsAfterTheFirstDelayThenEveryIntervalButNotWhileThePlayerWalks()
        {
            var intersBefore = TestStats.instance.nInter;
            var name = "Inter at " + TestStats.instance.Harvest;
            // There is no inter after 29 s but one after 31 s, so the first delay lies between
            // those times. The placement name carries the Harvest value read beforehand.
            EngineHost.Run(29f);
            Assert.Equal(0, ads.intersShown);
            EngineHost.Run(2f);
            Assert.Equal(1, ads.intersShown);
            Assert.Contains("inter:placement=" + name, FirebaseAnalytics.loggedEvents);
            Assert.Contains(com.adjust.sdk.Adjust.trackedEvents, e => e.eventToken == "inter" && e.callbackParameters["placement"] == name);
            Assert.Contains("inter_" + name + ":0", ElephantSDK.Elephant.events);

            // The test presses at (500, 500) and drags 200 pixels, so the player is walking. Over
            // 40 s, more than an interval, no inter shows. Only after release and another 31 s
            // does the second one appear.
            Input.SetPointer(new Vector2(500, 500), true);
            EngineHost.Run(0.1f);
            Input.SetPointer(new Vector2(500, 700), true);
            EngineHost.Run(40f);
            Assert.Equal(1, ads.intersShown);
            Input.SetPointer(new Vector2(500, 700), false);
            EngineHost.Run(31f);
            Assert.Equal(2, ads.intersShown);
            Assert.Same(ads, AdService.Handler);
            Assert.Equal(intersBefore + 2, TestStats.instance.nInter);
        }

        [Fact]
        public void WatchedRewardedCallsBackIsCountedAndSent()
        {
            var rewardedBefore = TestStats.instance.nRewarded;
            bool? watched = null;
            AdService.ShowRewarded(result => watched = result, "test_placement");
            Assert.True(watched);
            Assert.Equal(rewardedBefore + 1, TestStats.instance.nRewarded);
            Assert.Contains("rewarded_impression:placement=test_placement", FirebaseAnalytics.loggedEvents);
        }

        [Fact]
        public void RemoveAdsHidesTheBannerForGood()
        {
            Assert.True(ads.bannerShown);
            AdService.RemoveAds();
            Assert.False(ads.bannerShown);
            // After AdService.Load the current handler's banner stays hidden, and the flag is kept
            // in PlayerData.
            AdService.Load();
            Assert.False(((AppLovinAds)AdService.Handler).bannerShown);
            Assert.True(PlayerData.AdsRemoved);
        }

        [Fact]
        public void ReviewFlowRunsOnceAfterItsDelay()
        {
            var launched = ReviewManager.launchedFlows;
            // There is no flow by 118 s, one by 121 s, and still only one at 242 s. So the flow
            // runs once, with its delay between 118 and 121 seconds.
            EngineHost.Run(118f);
            Assert.Equal(launched, ReviewManager.launchedFlows);
            EngineHost.Run(3f);
            Assert.Equal(launched + 1, ReviewManager.launchedFlows);
            EngineHost.Run(121f);
            Assert.Equal(launched + 1, ReviewManager.launchedFlows);
        }
    }
}
