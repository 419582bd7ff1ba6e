/*
 * Inspector holder for CamTargetSeeComp; when selected it draws the box in red at the same center
 * CameraSystem uses.
 */
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using UnityEngine;

namespace Pelnelin.CameraSystems
{
    public class CamTargetSeeSerialized : SerializedComponent<CamTargetSeeComp>
    {
        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireCube(serializedData.offset + transform.position, serializedData.size);
        }
    }
}
