/*
 * Declares a parameterless callback type, named for remote configuration loading, that returns
 * nothing.
 */
using ElephantSDK;
using UnityEngine;

namespace ElephantSDK
{
    public delegate void OnRemoteConfigLoaded();
}
