using UnityEngine;

namespace ZenreLin
{
    /// <summary>
    /// The build's ad switches: the Resources asset "EditorLog" when the game ships one, otherwise
    /// every switch on.
    /// </summary>
    public class EditorLog : ScriptableObject
    {
        public bool enableAds = true;
        public bool enableInter = true;
        public bool enableRewarded = true;
        public bool enableBanner = true;

        private static EditorLog instance;

        public static EditorLog Instance => instance != null ? instance : instance = Resources.Load<EditorLog>("EditorLog") ?? CreateInstance<EditorLog>();
    }
}
