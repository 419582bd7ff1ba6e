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
        public NavMeshAgent navMeshAgent;
        /// <summary>How fast the agent turns, in degrees per second.</summary>
        public float speedArc;
    }

    /// <summary>Hands on the NavMeshAgent beside it, with the turn speed set here.</summary>
    [RequireComponent(typeof(NavMeshAgent))]
    public class NavAgentSerialized : SerializedComponent<NavAgentComp> {
        public override object GetComponentData(World world) =>
            new NavAgentComp { navMeshAgent = GetComponent<NavMeshAgent>(), speedArc = serializedData.speedArc };
    }
}
