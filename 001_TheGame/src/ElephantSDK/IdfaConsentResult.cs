/*
 * Holds an IDFA consent status and a result string. GetInstance returns null, SetStatus and
 * SetIdfaResultValue have empty bodies, and GetIdfaResultValue returns null, so GetStatus is the
 * only member that reads stored state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ElephantSDK
{
    public class IdfaConsentResult
    {
        public static IdfaConsentResult GetInstance()
        {
            return null;
        }
        
        public enum Status
        {
            Waiting,
            Resolved
        }

        private static IdfaConsentResult _instance;
        /// <summary>
        /// Stays at Waiting, the enum's first and default member, because SetStatus does not assign
        /// it.
        /// </summary>
        private Status _status;
        private string _idfaResultValue;
        
        public void SetStatus(Status status)
        {
            
        }
        
        public Status GetStatus()
        {
            return _status;
        }
        
        public void SetIdfaResultValue(string value)
        {
            
        }
        
        public string GetIdfaResultValue()
        {
            return null;
        }
    }
}
