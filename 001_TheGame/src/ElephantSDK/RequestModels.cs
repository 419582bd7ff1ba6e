/*
 * Declares serializable data models with only public fields and no behaviour: key-value pairs,
 * config and ad revenue responses, session data, stored request records, consent option details
 * and purchase status. Each exists only to carry values to and from a serialized form.
 */
using System;

namespace ElephantSDK
{
    [Serializable]
    public class AdConfigParameter
    {
        public string key;
        public string value;
    }
    
    /// <summary>
    /// Unlike the others, this class has no access modifier and so is internal to its assembly.
    /// </summary>
    [Serializable] class ConfigResponse
    {
        public string tag;
        public RemoteParameters data;
    }
    
    [Serializable]
    public class AdRevenueResponse
    {
        public bool update_conversion;
        public bool send_false_events;
        public int value;
        public float d0_rev;
    }
    
    [Serializable]
    public class ElephantData
    {
        public string data;
        public long current_session_id;
    }
    
    [Serializable]
    public class ElephantRequest
    {
        public string url;
        public string data;
        /// <summary>
        /// Keeping tryCount and lastTryTS beside url and data lets a stored request carry its own
        /// retry state.
        /// </summary>
        public int tryCount;
        public long lastTryTS;
    }
    
    [Serializable]
    public class GDPROptionDetailModel
    {
        public string action;
        public string data;
    }
    
    [Serializable]
    public class IapStatusResponse
    {
        public bool is_banned;
        public string message;
        public string link;
    }
    
    [Serializable]
    public class MirrorData
    {
        public string key;
        public string value;
    }
}
