using UnityEngine;

namespace ZenreLin
{
    /// <summary>The library's log: lines go to the engine's log with a prefix that marks them.</summary>
    public static class HMConsole
    {
        public static void Log(string message)
        {
            Debug.Log("[HM] " + message);
        }
    }

    /// <summary>Which screen orientations the game allows; on mobile the screen follows it.</summary>
    public static class OrientationRestriction
    {
        public const ScreenOrientation PortraitOnMobile = ScreenOrientation.Portrait;

        public static ScreenOrientation Orientation
        {
            get => Screen.orientation;
            set
            {
                if (Application.isMobilePlatform) Screen.orientation = value;
            }
        }
    }
}
