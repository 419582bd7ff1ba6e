/*
 * Wraps a Unity Camera for entities; both methods compute its six world-space frustum planes, one
 * into a new array and one into a caller's six-element array.
 */
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using System;
using UnityEngine;
namespace Pelnelin.CameraSystems
{
    [Serializable]
    public struct CameraComp : IComponent
    {
        public Camera camera;
        public Plane[] GetFrustumPlanes()
        {
            return GeometryUtility.CalculateFrustumPlanes(camera);
        }
        public void GetFrustumPlanes(Plane[] planes)
        {

            GeometryUtility.CalculateFrustumPlanes(camera, planes);
        }
    }
}
