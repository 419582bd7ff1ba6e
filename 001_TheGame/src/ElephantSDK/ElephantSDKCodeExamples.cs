/*
 * A Unity component whose Start, event-listener callbacks and ExampleSDKUsage all have empty
 * bodies, so attaching it does nothing; LevelPassed always returns false.
 */
using UnityEngine;

namespace ElephantSDK
{
    public class ElephantSDKCodeExamples : MonoBehaviour
    {
        private void Start()
        {
            
        }
        
        #region Event Listeners

        private void OnInitialized()
        {
           
        }
        
        /// <summary>
        /// The gdprRequired flag is accepted but not read.
        /// </summary>
        private void OnOpen(bool gdprRequired)
        {
           
        }

        private void OnRemoteConfigLoaded()
        {
           
        }

        #endregion
        
        void ExampleSDKUsage()
        {
            
        }
        
        private bool LevelPassed()
        {
            return false;
        }

    }
}
