/*
 * Settings for a target the camera both follows and turns with: CameraSystem eases the camera to
 * camLocalPos plus the target position and its local rotation to camLocalRotation, each rate being
 * a minimum plus the remaining distance or angle times a multiplier. Default puts the camera at
 * (0,1,-3) from the target.
 */
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using System;
using UnityEngine;

namespace Pelnelin.CameraSystems
{
    [Serializable]
    public struct CamTargetFollowLookComp : IComponent
    {
        public Vector3 camLocalPos;
        public float camMinSpeed;
        public float camExtraSpeedFromDistanceMultiplier;
        public Quaternion camLocalRotation;
        public float camMinRotationSpeed;
        public float camExtraRotationSpeedDistanceMultiplier;
        static CamTargetFollowLookComp Default()
        {
            return new CamTargetFollowLookComp()
            {
                camLocalRotation = Quaternion.identity,
                camLocalPos = Vector3.up + new Vector3(0, 0, -3),
                camMinSpeed = 3,
                camExtraSpeedFromDistanceMultiplier = 7,
                camMinRotationSpeed = 6,
                camExtraRotationSpeedDistanceMultiplier = 7
            };
        }
    }
}
