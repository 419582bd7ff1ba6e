/*
 * Offers typed remote-config lookups that take caller defaults. GetInstance and Get return null,
 * Init, SetFirstOpen and SetTag change nothing, and every numeric or boolean getter returns its
 * default. GetInt and GetFloat pass through GetLong and GetDouble and then narrow the result.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElephantSDK
{
    public class RemoteConfig
    {
        private Dictionary<string, string> variables;
        private static RemoteConfig instance;
        private string userTag;
        /// <summary>
        /// Starts true and stays true, since SetFirstOpen does not assign it.
        /// </summary>
        private bool _firstOpen = true;

        public static RemoteConfig GetInstance()
        {
            return null;
        }

        public void Init(string jsonText)
        {
            
        }

        public bool IsFirstOpen()
        {
            return _firstOpen;
        }

        public void SetFirstOpen(bool firstOpen)
        {
        }

        public string GetTag()
        {
            return userTag;
        }

        public void SetTag(string tag)
        {
            
        }

        public string Get(string key, string def = default(string))
        {
            return null;
        }

        public int GetInt(string key, int def = default(int))
        {
            // The int default widens to long and comes back unchanged, so the cast restores it: 5
            // becomes 5L, then 5.
            return (int) GetLong(key, def);
        }

        public long GetLong(string key, long def = default(long))
        {
            return def;
        }

        public bool GetBool(string key, bool def = default(bool))
        {
            return def;
        }

        public float GetFloat(string key, float def = default(float))
        {
            // A float widens to double exactly, so this cast returns the same default.
            return (float) GetDouble(key, def);
        }

        public double GetDouble(string key, double def = default(double))
        {
            return def;
        }
    }
}
