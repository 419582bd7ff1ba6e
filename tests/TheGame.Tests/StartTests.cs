/*
 * Checks how the player starts and moves between levels. StartPlayer registers the example scenes,
 * loads build scene 0 and runs frames, and the other test files call it to get a running level.
 * The tests expect the preload scene to hand over to Level 1 with a loading bar that never
 * shrinks. They also expect a completed level to lead to Level 2, which a fresh start after
 * EngineHost.Reset opens again.
 */
using BelmeLia;
using Pelnelin.Ecs;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace TheGame.Tests
{
    public class StartTests : PlayerTestBase
    {
        /// <summary>Starts the player as a device does: the first scene of the build, then frames.</summary>
        internal static void StartPlayer(float seconds = 1.5f)
        {
            Example.Scenes.Register();
            SceneManager.LoadScene(0);
            // The tests here expect 1.5 s, the default, to be enough for preload to reach Level 1.
            EngineHost.Run(seconds);
        }

        [Fact]
        public void PreloadLoadsTheFirstLevelWhoseSystemsUpdate()
        {
            StartPlayer();

            Assert.Equal("Level 1", SceneManager.GetActiveScene().name);
            Assert.Equal(1, CustomSceneManager.CurrentLevel);
            var level = Object.FindObjectOfType<LevelController>();
            // The world's frame count must rise by at least 14 in the next half second, showing
            // the level's systems update frame after frame.
            var frame = level.world.frame;
            EngineHost.Run(0.5f);
            Assert.True(level.world.frame >= frame + 14);
            Assert.Equal(LevelController.States.Game, level.manager.state);
        }

        [Fact]
        public void LoadingBarStartsEmptyAndOnlyGrowsUntilTheLevelShows()
        {
            Example.Scenes.Register();
            SceneManager.LoadScene(0);
            // One thirtieth of a second shows the bar before preload can fill it. The loop then
            // allows up to 60 such steps, two seconds, for the switch to Level 1.
            EngineHost.Step(1f / 30f);
            var bar = GameObject.Find("Bar").transform;
            Assert.Equal(0f, bar.localScale.x);
            for (var frame = 0; frame < 60 && SceneManager.GetActiveScene().name == "Preload"; frame++)
            {
                var shown = bar.localScale.x;
                EngineHost.Step(1f / 30f);
                Assert.True(bar.localScale.x >= shown, $"the bar shrank from {shown} to {bar.localScale.x}");
            }
            Assert.Equal("Level 1", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void CompletedLevelUnlocksAndLoadsTheNextOneWhichTheNextRunStartsAt()
        {
            StartPlayer();

            CustomSceneManager.LevelComplete();
            CustomSceneManager.LoadNextLevel();
            // 0.2 s after the request the old level is still active, and 0.7 s after it the next
            // one is.
            EngineHost.Run(0.2f);
            Assert.Equal("Level 1", SceneManager.GetActiveScene().name);
            EngineHost.Run(0.5f);
            Assert.Equal("Level 2", SceneManager.GetActiveScene().name);
            Assert.Equal(2, CustomSceneManager.CurrentLevel);
            Assert.NotNull(World.Active);

            // A second StartPlayer after Reset, in the same test, is expected to open the level
            // reached before rather than the first one.
            EngineHost.Reset();
            StartPlayer();
            Assert.Equal("Level 2", SceneManager.GetActiveScene().name);

            // Asking for the next level from Level 2 is expected to land on Level 1 again.
            CustomSceneManager.LoadNextLevel();
            EngineHost.Run(1f);
            Assert.Equal("Level 1", SceneManager.GetActiveScene().name);
        }
    }
}
