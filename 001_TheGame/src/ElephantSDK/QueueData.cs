/*
 * Serializable holder for a single list of ElephantRequest objects.
 */
using System;
using System.Collections.Generic;
using RennoNia.Advertisements;

namespace ElephantSDK
{
    [Serializable]
    public class QueueData
    {
        public List<ElephantRequest> queue;
    }
}
