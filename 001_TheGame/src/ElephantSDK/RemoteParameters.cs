/*
 * Serializable pair of string lists, keys and values, kept as two separate lists.
 */
using System;
using System.Collections.Generic;

namespace ElephantSDK
{
    [Serializable]
    internal class RemoteParameters
    {
        public List<string> keys;
        public List<string> values;
    }
}
