/*
 * Inspector holder for CamTargetFollowLookComp that can rebuild its pose from this GameObject's
 * transform.
 */
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using UnityEngine;

namespace Pelnelin.CameraSystems
{
    public class CamTargetFollowLookSerialized : SerializedComponent<CamTargetFollowLookComp>
    {
        [Tooltip("if true then initial local position and rotation of camera is calculated based \n" +
            "on this gameObject transform and local position offset of camera. ")]
        public bool useTransform;

        private void UpdateLocalPosAndRot()
        {
            if (useTransform)
            {
                serializedData.camLocalRotation = transform.rotation;
                // camLocalPos becomes transform.position minus the old camLocalPos: old (0,1,-3)
                // at position (0,0,0) gives (0,-1,3).
                serializedData.camLocalPos = serializedData.camLocalPos *
                     -1 + transform.position;
            }
        }
    }
}
