using Pelnelin.Ecs;
using System;
using UnityEngine;
using UnityEngine.AI;

namespace Pelnelin.SelsaNex.SerializedComponents {
    /// <summary>
    /// Serializable so Unity can save the agent reference in serialized fields.
    /// </summary>
    [System.Serializable]
    public struct NavAgentComp : IComponent {
        public NavMeshAgent agent;
    }
}
