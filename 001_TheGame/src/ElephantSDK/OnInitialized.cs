/*
 * Declares a parameterless callback type that returns nothing.
 */
using ElephantSDK;
using UnityEngine;

namespace ElephantSDK
{
    public delegate void OnInitialized();
}
