/*
 * State of one camera target transition: the camera transform, timers for the start delay and each
 * direction, a revert flag and the rotation it started from.
 */
using Pelnelin;
using Pelnelin.Ecs;
using UnityEngine;
using ZenreLin.Utils;

namespace TheGame.Scripts.CameraControl
{
    public struct TargetTransitionComp : IComponent
    {
        public Transform cameraTransform;
        public Timer startDelayTimer;
        public Timer transitionToNewTimer;
        public bool revertFlag;
        public Timer transitionToOldTimer;
        public Quaternion startRotation;
    }
}
