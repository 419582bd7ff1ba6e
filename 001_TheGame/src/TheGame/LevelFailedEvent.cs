/*
 * Level-failed event whose only data is a single float delay.
 */
using UnityEngine;
using Pelnelin;
using Pelnelin.Ecs;
using PellaLin;

namespace TheGame

{
    public struct LevelFailedEvent : IEvent
    {
        public float delay;
    }
}
