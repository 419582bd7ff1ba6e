/*
 * Moves the player's NavMesh agent from joystick input and picks up or drops the character's
 * stack, depending on what lies ahead. Awake records the player entity, binds the joystick and
 * sets the base stats; Update then reads that joystick each frame, so Awake has to run first.
 * While the stick is held, the agent is steered toward a point just ahead of the player; when the
 * stick is released, the agent's velocity is zeroed.
 */
using Pelnelin.SelsaNex.Input;
using Pelnelin.SelsaNex.Components;
using Pelnelin.SelsaNex.SerializedComponents;
using Pelnelin.Ecs;
using BelmeLia;
using TheGame.Scripts.Character;
using TheGame.Scripts.Stack;
using UnityEngine;
using UnityEngine.AI;

namespace TheGame.Scripts.PlayerInput
{
    public class PlayerInputSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<JoystickListenerComp, CharacterComp, TransformComp, NavAgentComp> playerMovementFilter = default;
        private readonly LevelSettings levelSettings = default;
        private const float DestinationRange = 1f;

        /// <summary>
        /// The joystick is bound once here, so entities added to the filter later will not get it.
        /// The level settings give the player its speeds, which upgrades raise later.
        /// </summary>
        public override void Awake()
        {
            playerMovementFilter.ForEach(delegate(
                Entity entity,
                ref JoystickListenerComp joyStickComp,
                ref CharacterComp character,
                ref TransformComp trans,
                ref NavAgentComp agentComp)
            {
                // If several entities match the filter, the last one iterated stays as
                // World.PlayerEntity.
                World.PlayerEntity = entity;
                joyStickComp.parameters.joystick = BelmeLia.BelmeLia.Instance.Joystick;
                character.TakeBaseStats(levelSettings);

                agentComp.navMeshAgent.autoTraverseOffMeshLink = true;
            });
        }
        
        public override void Update()
        {
            playerMovementFilter.ForEach
            (
                delegate(Entity entity,
                    ref JoystickListenerComp joystickInputComp,
                    ref CharacterComp characterComp,
                    ref TransformComp transformComp,
                    ref NavAgentComp agentComp) 
                {
                    var joyStick = joystickInputComp.parameters.joystick;

                    // The squared length saves a square root, and any nonzero tilt counts as
                    // moving.
                    var isMoving = Vector3.SqrMagnitude(joyStick.Direction) > 0f;

                    // Off the NavMesh the whole frame is skipped, so characterComp.move keeps its
                    // last value and the speed is not refreshed.
                    if (!agentComp.navMeshAgent.isOnNavMesh)
                        return;

                    // Speed is copied every frame, so a change to movementSpeed takes effect on
                    // the next frame.
                    agentComp.navMeshAgent.speed = characterComp.movementSpeed;
                    characterComp.move = joyStick.Direction;

                    // On release the velocity is zeroed, so the agent stops at once instead of
                    // coasting to its last destination.
                    if (isMoving)
                    {
                        var destination = transformComp.transform.position;

                        // The probe centre is two direction lengths ahead; for position (0,0,0)
                        // and direction (1,0,0) it is (2,0,0), and with radius 2 the sphere
                        // reaches from the player to x = 4.
                        var centerJumpPos = transformComp.transform.position + joyStick.Direction * 2;

                        ref var stackComp = ref characterComp.stackEntity.GetComponent<StackComp>();
                        // 1 << layer makes a mask of that single layer. The pick-up or drop runs
                        // on every moving frame, never while standing.
                        if (Physics.CheckSphere(centerJumpPos, 2f, 1 << PhysicsLayers.CharacterListenerLayer))
                        {
                            stackComp.PickUpStack(BelmeLia.BelmeLia.Instance.EcsContext);
                        }
                        else
                        {
                            stackComp.DropUpStack(BelmeLia.BelmeLia.Instance.EcsContext);
                        }

                        // The target scales with the tilt: position (0,0,0) and direction
                        // (0.5,0,0) give (0.5,0,0). It is recomputed each frame, so the agent
                        // keeps chasing a point ahead.
                        destination += joyStick.Direction * DestinationRange;

                        agentComp.navMeshAgent.SetDestination(destination);
                    }
                    else
                        agentComp.navMeshAgent.velocity = Vector3.zero;
                }
            );
        }
    }
}
