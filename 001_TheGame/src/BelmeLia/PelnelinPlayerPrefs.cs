using UnityEngine;

namespace BelmeLia
{
    /// <summary>The game's keyed values on the device: PlayerPrefs, saved at each change.</summary>
    public static class PelnelinPlayerPrefs
    {
        public static int GetInt(string key, int defaultValue = 0) => PlayerPrefs.GetInt(key, defaultValue);

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }

        public static void AddInt(string key, int amount) => SetInt(key, GetInt(key) + amount);

        public static bool GetBool(string key, bool defaultValue = false) => GetInt(key, defaultValue ? 1 : 0) != 0;

        public static void SetBool(string key, bool value) => SetInt(key, value ? 1 : 0);
    }

    /// <summary>Level numbering as the texts and analytics show it.</summary>
    public static class Levels
    {
        public const string LineBreak = "\n";

        /// <summary>The 0-based index of the level being played.</summary>
        public static int TotalGameLevelToPelnelinLevel => CustomSceneManager.CurrentLevel - 1;
    }
}
