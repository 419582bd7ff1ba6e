/*
 * Camera controller component whose only field is the entity the camera targets.
 */
using Pelnelin;
using Pelnelin.Ecs;
using UnityEngine;

namespace TheGame.Scripts.CameraControl
{
    public struct CamControllerComp : IComponent
    {
        public Entity targetEntity;
    }
}
