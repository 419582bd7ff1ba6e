/*
 * Settings for a target whose rotation the camera turns toward: CameraSystem uses
 * camMinRotationSpeed plus the remaining angle times the multiplier, in degrees per second.
 */
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using System;

namespace Pelnelin.CameraSystems
{
    [Serializable]
    public struct CamTargetLookComp : IComponent
    {
        public float camMinRotationSpeed;
        public float camExtraRotationSpeedDistanceMultiplier;
        static CamTargetLookComp Default()
        {
            return new CamTargetLookComp()
            {
                camMinRotationSpeed = 8,
                camExtraRotationSpeedDistanceMultiplier = 7
            };
        }
    }
}
