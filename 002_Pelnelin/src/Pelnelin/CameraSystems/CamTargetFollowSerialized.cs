/*
 * Inspector holder for CamTargetFollowComp; UpdateLocalPosAndRot sets camInitLocalPos to this
 * transform's position minus camOffset and copies its rotation.
 */
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using UnityEngine;

namespace Pelnelin.CameraSystems
{
    public class CamTargetFollowSerialized : SerializedComponent<CamTargetFollowComp>
    {
        private void UpdateLocalPosAndRot()
        {
            serializedData.camInitLocalPos =  transform.position - serializedData.camOffset;
            serializedData.camInitLocalRotation = transform.rotation;
        }
    }
}
