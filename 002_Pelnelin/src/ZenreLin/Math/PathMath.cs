/*
 * Declares an empty static class in the ZenreLin.Math namespace.
 */
using System;
using UnityEngine;

namespace ZenreLin.Math
{
    public static class PathMath
    {
    }
}
