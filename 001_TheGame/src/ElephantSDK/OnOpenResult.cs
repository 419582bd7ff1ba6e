/*
 * Declares a callback type that takes one flag, gdprRequired, and returns nothing.
 */
using ElephantSDK;
using UnityEngine;

namespace ElephantSDK
{
    public delegate void OnOpenResult(bool gdprRequired);
}
