/*
 * Each frame, for entities with NavAgentComp and CharacterComp, sets the NavMeshAgent velocity to
 * the character's move input (y dropped) times agent speed, and angular speed to speedArc.
 */
using Pelnelin.Ecs;
using Pelnelin.SelsaNex.SerializedComponents;
using TheGame.Scripts.Character;
using UnityEngine;

namespace TheGame.Scripts.Agent
{
    public class AgentSystem : Pelnelin.Ecs.System
    {
        readonly Filter<NavAgentComp, CharacterComp> agentFilter;

        public override void Update()
        {
            agentFilter.ForEach((ref NavAgentComp navAgentComp, ref CharacterComp characterComp) =>
            {
                navAgentComp.navMeshAgent.velocity =
                    new Vector3(characterComp.move.x, 0, characterComp.move.z) *
                    navAgentComp.navMeshAgent.speed;
                navAgentComp.navMeshAgent.angularSpeed = navAgentComp.speedArc;
            });
        }
    }
}
