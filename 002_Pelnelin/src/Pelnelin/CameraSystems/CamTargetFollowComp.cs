/*
 * Settings for a target the camera follows at a fixed offset: CameraSystem eases the camera toward
 * camInitLocalPos plus the target position, at camMinSpeed plus the remaining distance times
 * camExtraSpeedFromDistanceMultiplier, and holds camInitLocalRotation.
 */
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using System;
using UnityEngine;

namespace Pelnelin.CameraSystems
{
    [Serializable]
    public struct CamTargetFollowComp : IComponent
    {
        public Vector3 camInitLocalPos;
        public Quaternion camInitLocalRotation;
        /// <summary>
        /// CameraSystem writes the world start position here at start; Unity serialization does not
        /// keep it.
        /// </summary>
        [System.NonSerialized] public Vector3 camOffset;
        public float camMinSpeed;
        public float camExtraSpeedFromDistanceMultiplier;
        private static CamTargetFollowComp Default()
        {
            return new CamTargetFollowComp()
            {
                camInitLocalPos = new Vector3(0, 0, -21),
                camMinSpeed = 8,
                camExtraSpeedFromDistanceMultiplier = 12,
                camOffset = Vector3.zero
            };
        }
    }
}
