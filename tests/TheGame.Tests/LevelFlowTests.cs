/*
 * Tests the level's pause menu, completion and failure popups, remote config values and vibration
 * by pressing UI buttons and sending level events. It reads the results from scene state,
 * PlayerPrefs and the recording lists on the analytics, remote config and haptics types. Tests
 * that check those lists clear them first because the lists are static. Click and Level look
 * objects up again each time, so they still work after a button loads another scene.
 */
using System.Linq;
using BelmeLia;
using com.adjust.sdk;
using ElephantSDK;
using Firebase.Analytics;
using Firebase.RemoteConfig;
using Lofelt.NiceVibrations;
using Pelnelin.Ecs;
using TheGame.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace TheGame.Tests
{
    public class LevelFlowTests : PlayerTestBase
    {
        /// <summary>
        /// GameObject.Find returns the first active object with that name, so the intended button
        /// must be the one found.
        /// </summary>
        static void Click(string name) => GameObject.Find(name).GetComponent<Button>().Click();

        /// <summary>
        /// Looked up on every use, so it returns the controller of whichever scene is loaded,
        /// including after Continue or Restart.
        /// </summary>
        static LevelController Level => Object.FindObjectOfType<LevelController>();

        [Fact]
        public void PauseStopsPlayAndItsTogglesFlipAndSaveTheSettings()
        {
            StartTests.StartPlayer();
            var player = GameObject.FindWithTag("Player").transform;
            Assert.Equal("Level 1", GameObject.Find("LevelText").GetComponent<Text>().text);

            Click("PauseButton");
            EngineHost.Run(0.1f);
            Assert.Equal(LevelController.States.Paused, Level.manager.state);
            Assert.True(GameObject.Find("PauseMenu").activeInHierarchy);
            // A drag from (500, 500) to (700, 500) while paused must leave the player at the
            // origin.
            Input.SetPointer(new Vector2(500, 500), true);
            EngineHost.Step(0.05f);
            Input.SetPointer(new Vector2(700, 500), true);
            EngineHost.Run(0.5f);
            Assert.Equal(Vector3.zero, player.position);

            var soundWasOn = PlayerData.SoundOn;
            Click("SoundToggle");
            EngineHost.Run(0.1f);
            Assert.Equal(!soundWasOn, PlayerData.SoundOn);
            // The toggle shows gray when turned off and white when turned on. Reloading PlayerData
            // should read the flipped value back from the save.
            Assert.Equal(soundWasOn ? Color.gray : Color.white, GameObject.Find("SoundToggle").GetComponent<Image>().color);
            PlayerData.Load();
            Assert.Equal(!soundWasOn, PlayerData.SoundOn);

            Click("PauseButton");
            // Releasing the pointer still held from the paused drag lets the next press start a
            // new drag. The same drag after resuming should move the player more than 1 unit along
            // x.
            Input.SetPointer(new Vector2(700, 500), false);
            EngineHost.Step(0.05f);
            Assert.Equal(LevelController.States.Game, Level.manager.state);
            Input.SetPointer(new Vector2(500, 500), true);
            EngineHost.Step(0.05f);
            Input.SetPointer(new Vector2(700, 500), true);
            EngineHost.Run(0.5f);
            Assert.True(player.position.x > 1f);
        }

        [Fact]
        public void CompletedLevelShowsItsPopupWhoseButtonLoadsTheNextLevel()
        {
            FirebaseAnalytics.loggedEvents.Clear();
            Adjust.trackedEvents.Clear();
            Elephant.events.Clear();
            StartTests.StartPlayer();

            // The completion event carries a 0.5 s delay, so running 1 s covers it. The next level
            // number, 2, should then be stored under the given PlayerPrefs key.
            World.Active.events.SendEvent(new LevelCompleteEvent { delay = 0.5f });
            EngineHost.Run(1f);
            Assert.Equal(LevelController.States.LevelCompleted, Level.manager.state);
            Assert.NotNull(GameObject.Find("LevelCompletePopup(Clone)"));
            Assert.Equal(2, PlayerPrefs.GetInt("ILevelManager._lastUnlockedLevel_1_1"));

            Click("Continue");
            EngineHost.Run(1f);
            Assert.Equal("Level 2", SceneManager.GetActiveScene().name);
            // The start and completion of level 1 must each reach Firebase, Adjust and Elephant,
            // and Elephant must also see the start of level 2.
            foreach (var name in new[] { "level_start", "level_complete" })
            {
                Assert.Contains($"{name}:level=1", FirebaseAnalytics.loggedEvents);
                Assert.Contains(Adjust.trackedEvents, e => e.eventToken == name && e.callbackParameters["level"] == "1");
                Assert.Contains($"{name}:1", Elephant.events);
            }
            Assert.Contains("level_start:2", Elephant.events);
        }

        [Fact]
        public void FailedLevelShowsItsPopupWhoseButtonRestartsTheLevel()
        {
            Elephant.events.Clear();
            StartTests.StartPlayer();

            World.Active.events.SendEvent(new LevelFailedEvent());
            // Allows 2.5 s for the failure popup to appear. Restart should reload Level 1 in the
            // Game state without the popup.
            EngineHost.Run(2.5f);
            Assert.NotNull(GameObject.Find("LevelFailedPopup(Clone)"));
            Assert.Contains("level_failed:1", Elephant.events);

            Click("Restart");
            EngineHost.Run(1f);
            Assert.Equal("Level 1", SceneManager.GetActiveScene().name);
            Assert.Null(GameObject.Find("LevelFailedPopup(Clone)"));
            Assert.Equal(LevelController.States.Game, Level.manager.state);
        }

        [Fact]
        public void RemoteConfigGivesTheServersValueElseTheDefault()
        {
            StartTests.StartPlayer();
            // The fetched double 12.5 comes back as a float. RateUsDelay has no fetched value, so
            // the default of 120 is expected.
            FirebaseRemoteConfig.DefaultInstance.SetFetchedValue("InterInterval", 12.5d);
            Assert.Equal(12.5f, RemoteConfigWrapper.InterInterval);
            Assert.Equal(120f, RemoteConfigWrapper.RateUsDelay);
        }

        [Fact]
        public void VibrationPlaysOnlyWhileItIsOn()
        {
            HapticPatterns.played.Clear();
            // Only the impact played while vibration is on should be recorded.
            PlayerData.VibrationOn = true;
            VibrationManager.Instance.LightImpact();
            PlayerData.VibrationOn = false;
            VibrationManager.Instance.MediumImpact();
            Assert.Equal(new[] { HapticPatterns.PresetType.LightImpact }, HapticPatterns.played);
        }
    }
}
