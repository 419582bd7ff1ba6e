using System;
using UnityEngine;

namespace ZenreLin.Utils
{
    /// <summary>
    /// Measures game time from when it starts (made with a duration, it starts at once): Active
    /// until the duration has passed, then Finished. Update drives it as a repeating interval
    /// instead.
    /// </summary>
    [Serializable]
    public struct Timer
    {
        public float interval;
        [NonSerialized] private float startTime;
        [NonSerialized] private bool started;
        [NonSerialized] private float counted;

        public Timer(float duration)
        {
            interval = duration;
            startTime = Time.time;
            started = true;
            counted = 0f;
        }

        public void Start()
        {
            startTime = Time.time;
            started = true;
        }

        public float Duration => interval;

        /// <summary>The time since it started.</summary>
        public float Actual => started ? Time.time - startTime : 0f;

        public bool Active => started && Actual < interval;

        public bool Finished => started && Actual >= interval;

        /// <summary>How far it is, from 0 at the start to 1 once the duration has passed.</summary>
        public float GetAsPercent() => interval <= 0f ? 1f : Mathf.Clamp01(Actual / interval);

        /// <summary>Counts deltaTime toward the interval; true each time it is reached, and the count starts over.</summary>
        public bool Update(float deltaTime)
        {
            counted += deltaTime;
            if (counted < interval) return false;
            counted -= interval;
            return true;
        }
    }
}
