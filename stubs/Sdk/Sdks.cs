// Stand-ins for the outside SDKs the game calls: Firebase (remote config, analytics), Adjust, Elephant,
// Google Play review, Lofelt haptics, IronSource impression data, and the LeanTween asset. They do no network or device work:
// each keeps what it was given or asked, so the game's own code runs through them and a test can read
// what reached them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.RemoteConfig
{
    public struct ConfigValue
    {
        internal object value;
        public double DoubleValue => value == null ? 0d : Convert.ToDouble(value);
        public string StringValue => value == null ? "" : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>Remote config: the values the server handed over (the host sets them), else the defaults it was given.</summary>
    public class FirebaseRemoteConfig
    {
        public static FirebaseRemoteConfig DefaultInstance { get; } = new FirebaseRemoteConfig();
        readonly Dictionary<string, object> defaults = new Dictionary<string, object>();
        readonly Dictionary<string, object> fetched = new Dictionary<string, object>();

        public void SetDefaults(IDictionary<string, object> values) { foreach (var v in values) defaults[v.Key] = v.Value; }
        /// <summary>Host side: what the remote config server holds.</summary>
        public void SetFetchedValue(string key, object value) => fetched[key] = value;
        public void Clear() { defaults.Clear(); fetched.Clear(); }

        public ConfigValue GetValue(string key) =>
            new ConfigValue { value = fetched.TryGetValue(key, out var v) ? v : defaults.TryGetValue(key, out var d) ? d : null };
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        /// <summary>Every event logged, as "name" or "name:parameter=value".</summary>
        public static readonly List<string> loggedEvents = new List<string>();
        public static void LogEvent(string name) => loggedEvents.Add(name);
        public static void LogEvent(string name, string parameterName, long parameterValue) => loggedEvents.Add($"{name}:{parameterName}={parameterValue}");
        public static void LogEvent(string name, string parameterName, string parameterValue) => loggedEvents.Add($"{name}:{parameterName}={parameterValue}");
    }
}

namespace com.adjust.sdk
{
    public class AdjustConfig
    {
        public readonly string appToken;
        public readonly AdjustEnvironment environment;
        public AdjustConfig(string appToken, AdjustEnvironment environment) { this.appToken = appToken; this.environment = environment; }
    }

    public class AdjustEvent
    {
        public readonly string eventToken;
        public readonly Dictionary<string, string> callbackParameters = new Dictionary<string, string>();
        public AdjustEvent(string eventToken) { this.eventToken = eventToken; }
        public void addCallbackParameter(string key, string value) => callbackParameters[key] = value;
    }

    public static class Adjust
    {
        public static AdjustConfig startedWith;
        public static readonly List<AdjustEvent> trackedEvents = new List<AdjustEvent>();
        public static void start(AdjustConfig config) => startedWith = config;
        public static void trackEvent(AdjustEvent adjustEvent) => trackedEvents.Add(adjustEvent);
    }
}

namespace ElephantSDK
{
    public static class Elephant
    {
        public static bool initialized;
        /// <summary>Every event sent, as "name:level".</summary>
        public static readonly List<string> events = new List<string>();
        public static void Init() => initialized = true;
        public static void Event(string name, int level) => events.Add($"{name}:{level}");
    }
}

namespace ElephantSDK.Model
{
    /// <summary>What every Elephant request carries; the stand-in sends nothing, so it holds nothing.</summary>
    [Serializable]
    public class BaseData
    {
    }
}

namespace Google.Play.Common
{
    /// <summary>An asynchronous Play operation; the stand-in's finish at once, after one yield.</summary>
    public class PlayAsyncOperation<TResult, TError> : CustomYieldInstruction
    {
        readonly TResult result;
        public TError Error { get; }
        public bool IsDone => true;
        public PlayAsyncOperation(TResult result, TError error) { this.result = result; Error = error; }
        public override bool keepWaiting => false;
        public TResult GetResult() => result;
    }
}

namespace Google.Play.Review
{
    using Google.Play.Common;

    public enum ReviewErrorCode { NoError, PlayStoreNotFound, ErrorRequestingFlow, ErrorLaunchingFlow }

    public class PlayReviewInfo { }

    /// <summary>The in-app review flow; the stand-in grants the request and counts the flows launched.</summary>
    public class ReviewManager
    {
        public static int launchedFlows;
        public PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode> RequestReviewFlow() =>
            new PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode>(new PlayReviewInfo(), ReviewErrorCode.NoError);
        public PlayAsyncOperation<VoidResult, ReviewErrorCode> LaunchReviewFlow(PlayReviewInfo info)
        {
            launchedFlows++;
            return new PlayAsyncOperation<VoidResult, ReviewErrorCode>(new VoidResult(), ReviewErrorCode.NoError);
        }
    }

    public class VoidResult { }
}

namespace Lofelt.NiceVibrations
{
    public static class HapticPatterns
    {
        public enum PresetType { Selection, Success, Warning, Failure, LightImpact, MediumImpact, HeavyImpact, RigidImpact, SoftImpact }
        /// <summary>Every preset played on the device.</summary>
        public static readonly List<PresetType> played = new List<PresetType>();
        public static void PlayPreset(PresetType preset) => played.Add(preset);
    }
}

/// <summary>What the IronSource mediation reports of an ad impression.</summary>
public class IronSourceImpressionData
{
    public string adNetwork, adUnit, instanceName;
    public double? revenue;
}

/// <summary>Stand-in of the LeanTween tweening asset: a scale reaches its value at once.</summary>
public static class LeanTween
{
    public static void scale(UnityEngine.RectTransform rectTransform, UnityEngine.Vector3 to, float time) => rectTransform.localScale = to;
}
