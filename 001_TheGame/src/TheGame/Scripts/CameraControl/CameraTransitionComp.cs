/*
 * Serializable component whose only field is a ChangeCameraTargetEvent value.
 */
using Pelnelin;
using Pelnelin.Ecs;
using System;
using UnityEngine;

namespace TheGame.Scripts.CameraControl
{
    [Serializable]
    public struct CameraTransitionComp : IComponent
    {
        public ChangeCameraTargetEvent changeCameraTargetEvent;
    }
}
