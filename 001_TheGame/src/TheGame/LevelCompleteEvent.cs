/*
 * Level-complete event whose only data is a single float delay.
 */
using UnityEngine;
using Pelnelin;
using Pelnelin.Ecs;
using PellaLin;

namespace TheGame

{
    public struct LevelCompleteEvent : IEvent
    {
        public float delay;
    }
}
