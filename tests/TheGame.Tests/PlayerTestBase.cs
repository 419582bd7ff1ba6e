using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TheGame.Tests
{
    /// <summary>
    /// Each test starts a fresh player: no objects, scenes, preferences, save files or remote config, a new persistent folder, and
    /// exceptions from messages reach the test.
    /// </summary>
    public abstract class PlayerTestBase : IDisposable
    {
        protected readonly string persistentFolder = Path.Combine(Path.GetTempPath(), "thegame-tests", Guid.NewGuid().ToString("N"));

        protected PlayerTestBase()
        {
            EngineHost.Reset();
            EngineHost.rethrowExceptions = true;
            EngineHost.logSink = null;
            Application.persistentDataPath = persistentFolder;
            Firebase.RemoteConfig.FirebaseRemoteConfig.DefaultInstance.Clear();
            ForgetSaveFiles();
        }

        /// <summary>The game's save files are read again, as in a new run of the program.</summary>
        protected static void ForgetSaveFiles()
        {
            var statics = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
            typeof(TheGame.Scripts.LevelSaveData).GetField("saveFile", statics).SetValue(null, null);
            typeof(BelmeLia.PlayerData).GetField("saveFile", statics).SetValue(null, null);
        }

        protected static void AssertNear(Vector3 expected, Vector3 actual, float tolerance = 1e-3f) =>
            Assert.True(Vector3.Distance(expected, actual) <= tolerance, $"expected {expected}, got {actual}");

        public virtual void Dispose()
        {
            EngineHost.Reset();
            if (Directory.Exists(persistentFolder)) Directory.Delete(persistentFolder, true);
        }
    }
}
