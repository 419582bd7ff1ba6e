/*
 * Serializable carry settings: distanceBefore and distanceAfter, a ground offset, and a local
 * rotation stored as a Vector3.
 */
using System;
using UnityEngine;
using Pelnelin;
using Pelnelin.Ecs;

namespace TheGame.Scripts.CarrySystem
{
    [Serializable]
    public struct HowToCarryComp : IComponent
    {
        public float distanceBefore;
        public float distanceAfter;
        public float groundOffset;
        public Vector3 localRotation;
    }
}
