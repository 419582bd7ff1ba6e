using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using UnityEngine;

namespace Pelnelin.CameraSystems
{
    public class CamTargetFollowSerialized : SerializedComponent<CamTargetFollowComp>
    {
        /// <summary>
        /// Stores this transform's pose as the follow start values, with camOffset taken out of the
        /// position.
        /// </summary>
        private void UpdateLocalPosAndRot()
        {
            comp.camInitLocalPos =  transform.position - comp.camOffset;
            comp.camInitLocalRotation = transform.rotation;
        }
    }
}
