/*
 * Serializable enum for the Adjust SDK environment; Sandbox is the zero default.
 */
using System;

namespace com.adjust.sdk
{
    [Serializable]
    public enum AdjustEnvironment
    {
        Sandbox = 0,
        Production = 1
    }
}
