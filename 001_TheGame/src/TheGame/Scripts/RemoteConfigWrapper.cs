/*
 * Reads tuning values from Firebase Remote Config's default instance: three interstitial timings
 * and a rate-us delay, each taken as a double and narrowed to float, plus a price table kept as
 * raw text. Every property fetches its value again on each access. Defaults is a plain dictionary
 * of fallbacks, and none of the getters read it.
 */
using System.Collections.Generic;
using Firebase.RemoteConfig;

namespace TheGame.Scripts
{
    public static class RemoteConfigWrapper
    {
        /// <summary>What the game uses until the remote config server says otherwise (seconds, and the raw price table).</summary>
        public static readonly Dictionary<string, object> Defaults = new Dictionary<string, object>
        {
            { "FirstInterDelay", 30d },
            { "InterInterval", 30d },
            { "InterIntervalAfterRewarded", 60d },
            { "RateUsDelay", 120d },
            { "PricesLevel_0_V_1_3", "" },
        };

        public static float FirstInterDelay
        {
            get
            {
                // The double is cast to float, so a value such as 30 reads as 30f.
                return (float)FirebaseRemoteConfig.DefaultInstance.GetValue( "FirstInterDelay" ).DoubleValue;
            }
        }
        public static float InterInterval
        {
            get
            {
                return (float)FirebaseRemoteConfig.DefaultInstance.GetValue( "InterInterval" ).DoubleValue;
            }
        }
        public static float InterIntervalAfterRewarded
        {
            get
            {
                return (float)FirebaseRemoteConfig.DefaultInstance.GetValue( "InterIntervalAfterRewarded" )
                    .DoubleValue;
            }
        }
        public static float RateUsDelay
        {
            get
            {
                return (float)FirebaseRemoteConfig.DefaultInstance.GetValue( "RateUsDelay" ).DoubleValue;
            }
        }
        public static string PricesLevel_0_V_1_3
        {
            get
            {
                // The table comes back as unparsed text, and parsing it is left to the caller.
                return FirebaseRemoteConfig.DefaultInstance.GetValue( "PricesLevel_0_V_1_3" ).StringValue;
            }
        }
    }
}
