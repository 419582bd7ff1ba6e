/*
 * Serializable revert-camera-target event whose only data is a duration.
 */
using System;
using UnityEngine;
using Pelnelin;
using Pelnelin.Ecs;
using PellaLin;

namespace TheGame.Scripts.CameraControl
{
    [Serializable]
    public struct RevertCameraTargetEvent : IEvent
    {
        public float duration;
    }
}
