/*
 * Serializable camera retarget event holding the camera transform, a start delay, and separate
 * durations for moving to the new target and back to the old one.
 */
using System;
using UnityEngine;
using Pelnelin;
using Pelnelin.Ecs;
using PellaLin;

namespace TheGame.Scripts.CameraControl
{
    [Serializable]
    public struct ChangeCameraTargetEvent : IEvent
    {
        public Transform cameraTransform;
        public float startDelayDuration;
        public float transitionDurationToNewTarget;
        public float transitionDurationToOldTarget;
    }
}
