/*
 * Component that places an entity in a grid stack. It holds two springs, a placement center,
 * formation positions and a rotation offset per layer. Its element height and slot index are
 * runtime-only.
 */
using System;
using Pelnelin.Ecs;
using UnityEngine;

namespace TheGame.Scripts.Stack
{
    [System.Serializable]
    public struct GridPlacementComp : IComponent
    {
        public Spring topSpring;
        public Spring midSpring;
        

        public Transform placementCenter;
        public Transform[] formationPositions;
        [NonSerialized] public float elementHeight;
        public float rotationOffsetPerLayer;
        /// <summary>The grid slot this entity holds in its stack.</summary>
        [NonSerialized] public int index;
        
        
    }
}
