/*
 * Drives each character's animator every frame from its nav agent's speed and whether it carries
 * something. The first pass sets the "Carrying" flag. While the character moves, it turns the
 * model toward a pulling pose (if carrying) or a running pose and sets the play speed. When it
 * stands still, it turns the model back to its initial rotation. A second pass turns characters
 * that request an interaction back to their initial rotation. That pass runs last, so it has the
 * final say on a character matched by both filters.
 */
using Pelnelin.SelsaNex.SerializedComponents;
using Pelnelin.Ecs;
using TheGame.Scripts.CarrySystem;
using TheGame.Scripts.Interaction;
using UnityEngine;

namespace TheGame.Scripts.Character
{
    public class CharacterAnimationSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<CharacterComp, AnimatorComp, NavAgentComp, CarryComp> characterMovementAnimFilter;
        private readonly Filter<CharacterComp, AnimatorComp, RequestInteractionComp> characterInteractionAnimFilter;
        /// <summary>
        /// RotateTowards takes this as degrees per second, scaled by Time.deltaTime; at 60 frames a
        /// second the model turns at most 5 degrees a frame.
        /// </summary>
        private const float PoseRotationSpeed = 300f;
        /// <summary>
        /// Both poses are set on the animator's transform.rotation, so they are world rotations
        /// about the vertical, not offsets from the current facing.
        /// </summary>
        private readonly Quaternion pullRot = Quaternion.Euler(new Vector3(0, 60, 0));
        private readonly Quaternion runRot = Quaternion.Euler(new Vector3(0,40,0));
        /// <summary>
        /// The "Moving" value is speed divided by this, clamped to 1..8. At speed 4 it gives 0.5,
        /// clamped up to 1; at speed 16 it gives 2. A moving character therefore never plays slower
        /// than 1.
        /// </summary>
        private const float DefaultAnimationMovementSpeed = 8f;

        public override void Update()
        {
            characterMovementAnimFilter.ForEach(((ref CharacterComp characterComp, ref AnimatorComp animatorComp,
                ref NavAgentComp navAgentComp, ref CarryComp carryComp) =>
            {
                // Set animation based on carrying state
                animatorComp.animator.SetBool("Carrying", carryComp.HasEntity);

                // Handle walking
                if (navAgentComp.navMeshAgent.velocity.magnitude > 0.1f && carryComp.HasEntity)
                {
                    // Carrying and moving faster than 0.1: turn toward the 60-degree pulling pose.
                    animatorComp.animator.transform.rotation = Quaternion.RotateTowards(animatorComp.animator.transform.rotation, 
                        pullRot, Time.deltaTime * PoseRotationSpeed);
                    
                    // Adjust playback speed based on velocity
                    animatorComp.animator.SetFloat("Moving",Mathf.Clamp(navAgentComp.navMeshAgent.velocity.magnitude / 
                        DefaultAnimationMovementSpeed,1, DefaultAnimationMovementSpeed));
                }
                else if (navAgentComp.navMeshAgent.velocity.magnitude > 0.1f && !carryComp.HasEntity)
                {
                    // Moving without a load: turn toward the 40-degree running pose instead, with
                    // the same speed rule.
                    animatorComp.animator.transform.rotation = Quaternion.RotateTowards(animatorComp.animator.transform.rotation, 
                        runRot, Time.deltaTime * PoseRotationSpeed);
                    animatorComp.animator.SetFloat("Moving",Mathf.Clamp(navAgentComp.navMeshAgent.velocity.magnitude / 
                        DefaultAnimationMovementSpeed, 1, DefaultAnimationMovementSpeed));
                }
                else
                {
                    // At or below 0.1 of speed the character counts as stopped: it turns back to
                    // the rotation it started with, and "Moving" drops to 0.
                    animatorComp.animator.transform.rotation = Quaternion.RotateTowards(animatorComp.animator.transform.rotation, characterComp.initialRotation, Time.deltaTime * PoseRotationSpeed);
                    animatorComp.animator.SetFloat("Moving", 0);
                }
            }));

            characterInteractionAnimFilter.ForEach(((ref CharacterComp characterComp, ref AnimatorComp animatorComp, ref RequestInteractionComp interactingComp) =>
            {
                // While interacting, the model faces its initial rotation again, overriding any
                // pose the first pass turned it toward this frame.
                animatorComp.animator.transform.rotation = Quaternion.RotateTowards(animatorComp.animator.transform.rotation, characterComp.initialRotation, Time.deltaTime * PoseRotationSpeed);
            }));
        }
    }
}
