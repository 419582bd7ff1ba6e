/*
 * Serializable Adjust log levels numbered 1 to 7, so a default zero value matches no member.
 */
using System;

namespace com.adjust.sdk
{
    [Serializable]
    public enum AdjustLogLevel
    {
        Verbose = 1,
        Debug = 2,
        Info = 3,
        Warn = 4,
        Error = 5,
        Assert = 6,
        Suppress = 7
    }
}
