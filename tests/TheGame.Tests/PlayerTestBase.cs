using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TheGame.Tests
{
    /// <summary>
    /// Each test starts a fresh player: no objects, scenes, preferences, save files, loading progress or remote config, a new persistent folder, and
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
            typeof(BelmeLia.CustomSceneManager).GetProperty("LoadingProgress").SetValue(null, initialLoadingProgress);
            ForgetSaveFiles();
        }

        /// <summary>The loading progress a new run of the program starts with: the game's own, read from a fresh load of its assembly.</summary>
        static readonly object initialLoadingProgress = new System.Runtime.Loader.AssemblyLoadContext(null, true)
            .LoadFromAssemblyPath(typeof(BelmeLia.CustomSceneManager).Assembly.Location)
            .GetType("BelmeLia.CustomSceneManager").GetProperty("LoadingProgress").GetValue(null);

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
