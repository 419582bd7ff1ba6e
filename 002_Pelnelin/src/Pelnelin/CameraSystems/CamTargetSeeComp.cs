/*
 * Box, centered at the entity position plus offset, that CameraSystem pushes cameras back to bring
 * into view at start; size is the full extent.
 */
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using System;
using UnityEngine;

namespace Pelnelin.CameraSystems
{
    [Serializable]
    public struct CamTargetSeeComp : IComponent
    {
        public Vector3 offset;
        public Vector3 size;
        static CamTargetSeeComp Default()
        {
            return new CamTargetSeeComp()
            {
                offset = Vector3.up,
                size = new Vector3(0.1f, 0.1f, 0.1f)
            };
        }
    }
}
