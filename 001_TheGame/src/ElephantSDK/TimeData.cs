/*
 * Serializable holder for a single long value named time.
 */
using System;
using ElephantSDK;
using UnityEngine;

namespace ElephantSDK
{
    [Serializable]
    public class TimeData
    {
        public long time;
    }
}
