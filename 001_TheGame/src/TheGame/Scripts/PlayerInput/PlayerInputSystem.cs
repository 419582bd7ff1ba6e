using Pelnelin.SelsaNex.Input;
using Pelnelin.SelsaNex.Components;
using Pelnelin.SelsaNex.SerializedComponents;
using Pelnelin.Ecs;
using ZenreLin.Extensions;
using ZenreLin;
using ZenreLin.Animation;
using TheGame.Lib;
using TheGame.Lib.Trigger;
using TheGame.Scripts.Character;
using TheGame.Scripts.Worker;
using UnityEngine;
using UnityEngine.AI;

namespace TheGame.Scripts.PlayerInput
{
    public class PlayerInputSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<JoystickListenerComp, CharacterComp, TransformComp, NavAgentComp> playerMovementFilter = default;
        private const float DestinationRange = 1f;

        /// <summary>
        /// The joystick is bound once here, so entities added to the filter later will not get it.
        /// </summary>
        public override void Awake()
        {
            playerMovementFilter.Iterate(delegate(
                ref JoystickListenerComp joyStickComp,
                ref CharacterComp character,
                ref TransformComp trans,
                ref NavAgentComp agentComp)
            {
                joyStickComp.parameters.joystick = BelmeLia.Instance.Joystick;

                agentComp.navMeshAgent.autoTraverseOffMeshLink = true;
            });
        }
        
        public override void Update()
        {
            playerMovementFilter.IterateFilter
            (
                delegate(Entity entity,
                    ref JoystickListenerComp joystickInputComp,
                    ref CharacterComp characterComp,
                    ref TransformComp transformComp,
                    ref NavAgentComp agentComp) 
                {
                    var joyStick = joystickInputComp.parameters.joystick;

                    // Any nonzero deflection counts as movement; there is no dead zone.
                    var isMoving = Vector3.SqrMagnitude(joyStick.Direction) > 0f;

                    // Skip the agent entirely when it is off the mesh, before any SetDestination
                    // or velocity call.
                    if (!agentComp.navMeshAgent.isOnNavMesh)
                        return;

                    if (isMoving)
                    {
                        var destination = transformComp.transform.position;

                        // Probes a sphere of radius 2 placed 2 units ahead. If any
                        // interaction-layer collider is inside it, the stack is picked up;
                        // otherwise it is dropped, and this runs every moving frame.
                        var centerJumpPos = transformComp.transform.position + joyStick.Direction * 2;

                        ref var stackComp = ref characterComp.stackEntity.Get<StackComp>();
                        if (Physics.CheckSphere(centerJumpPos, 2f, 1 << Global.Layers.interactionLayer))
                        {
                            stackComp.PickUpStack(BelmeLia.Instance.EcsContext);
                        }
                        else
                        {
                            stackComp.DropUpStack(BelmeLia.Instance.EcsContext);
                        }

                        // The target is recomputed every frame, 1 unit ahead of the current
                        // position, so the agent keeps chasing the stick direction.
                        destination += joyStick.Direction * DestinationRange;

                        agentComp.SetDestination(destination);

                        characterComp.motionInterpolator.InterpolateTo(
                            new SpeedMotion((int) characterComp.splittableReference.Direction,
                                agentComp.navMeshAgent.speed), 10f);
                    }
                    else
                        agentComp.navMeshAgent.velocity = Vector3.zero;
                }
            );
        }
    }
}
