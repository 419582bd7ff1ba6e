/*
 * Marks a carried entity with a speed plus a target position and rotation.
 */
using UnityEngine;
using Pelnelin;
using Pelnelin.Ecs;
using PellaLin;

namespace TheGame.Scripts.CarrySystem
{
    public struct CarriedComp : IComponent
    {
        public float speed;
        public Vector3 targetPos;
        public Quaternion targetRot;
    }
}
