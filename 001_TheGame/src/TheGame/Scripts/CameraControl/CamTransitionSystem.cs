/*
 * Manages which transform a camera controller follows and blends camera settings when that target
 * changes. Entities with a CamTargetFollowComp register their target and options in their
 * CamControllerComp through a transition hooked to ChangeCameraTargetEvent; the first target
 * registered becomes current without a blend. While an entity holds a TargetTransitionComp, the
 * first transition pass blends degrees, penetration offset and custom camera offset from the last
 * target's options toward the new target's by ActualDuration / TotalDuration, and commits the new
 * target once TimerOut finishes. A second pass fills in a missing current target and copies the
 * look reference forward. Finally, any registered target reported null raises a new
 * ChangeCameraTargetEvent aimed at the current target.
 */
using ZenreLin.Extension;
using Pelnelin.CameraSystems;
using Pelnelin.Ecs;
using ZenreLin.Math;
using ZenreLin.Messaging;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;
using TheGame.Scripts.Character;
using TheGame.Scripts.Interaction;
using UnityEngine;
using Object = System.Object;

namespace TheGame.Scripts.CameraControl
{
    public partial class CamTransitionSystem : Pelnelin.Ecs.System
    {
        /// <summary>
        /// Entities that follow a target. Each frame this pass ensures they have a
        /// CamControllerComp and hooks their registration handler.
        /// </summary>
        readonly Filter<CamTargetFollowComp, TransformComp> camControllerFirstSetupFilter;
        readonly Filter<CamControllerComp, TransformComp> camControllerFilter;
        /// <summary>
        /// Entities in the middle of a target change; both transition passes iterate this filter.
        /// </summary>
        readonly Filter<CamControllerComp, TargetTransitionComp, CamTargetFollowLookComp, TransformComp> transitionFilter;

        public override void Update()
        {
            camControllerFirstSetupFilter.ForEachEntityComponent((entity, ref CamTargetFollowComp camTargetComp,
                ref TransformComp transformComp) =>
            {
                // Ensures the controller exists before the handler below reads it by ref.
                if (entity.HasComponent<CamControllerComp>() == false)
                {
                    entity.AddComponent<CamControllerComp>();
                }

                // Only targets whose children object is active get a handler. Inactive ones are
                // skipped this frame and checked again on the next Update.
                if (transformComp.transform.onlyChildrenGameObject.activeSelf)
                {
                    // A ref parameter cannot be captured by a lambda in C#, so the component is
                    // copied, and the handler sees its values as they were this frame.
                    CamTargetFollowComp camTarget = camTargetComp;

                    entity.AddTransition<ChangeCameraTargetEvent,
                        CamControllerComp,
                        CamTargetFollowComp, TransformComp>((_,
                            _, _,
                            _) =>
                    {
                        // The handler repeats the existence check so it never reads a missing
                        // controller.
                        if (entity.HasComponent<CamControllerComp>() == false)
                        {
                            entity.AddComponent<CamControllerComp>();
                        }

                        ref CamControllerComp camControllerComp = ref entity.GetComponent<CamControllerComp>();

                        // A target already in the dictionary is ignored, so repeated events for it
                        // neither overwrite its options nor start another transition.
                        if (camControllerComp.targets.ContainsKey(camTarget.target))
                        {
                            return;
                        }

                        camControllerComp.targets[camTarget.target] =
                            camTarget.option;
                        
                        // With no current target, the new one becomes current directly. The check
                        // at the end then finds the two equal and only resets referenceForward, so
                        // no transition starts.
                        if (camControllerComp.currentTarget.IsNullCheck())
                        {
                            camControllerComp.currentTarget = camTarget.target;
                        }
                        
                        // Written only while still None, so it keeps the first non-None reference
                        // forward among the registered targets.
                        if (camControllerComp.originalReferenceForward ==
                            Reference.None)
                            camControllerComp.originalReferenceForward =
                                camTarget.option.referenceForward;

                        if (camControllerComp.currentTarget!=null)
                        {
                            if (camControllerComp.currentTarget !=
                                camTarget.target)
                            {
                                // Any other target starts a blend from the current one through
                                // StartTransitionTo.
                                StartTransitionTo(camControllerComp, entity,
                                    camTarget.target,
                                    camTarget.option);
                            }
                            else
                            {
                                camControllerComp.referenceForward = Reference.None;
                            }
                        }
                    });
                }
            });

            transitionFilter.ForEachEntity((Entity entity,
                ref CamControllerComp camControllerComp,
                ref TargetTransitionComp targetTransitionComp,
                ref CamTargetFollowLookComp camTargetFollowLookComp,
                ref TransformComp transformComp) =>
            {
                // Both ends of the transition are looked up among the targets registered by the
                // handler above.
                CamTargetingData lastTargetOptions =
                    camControllerComp.targets[
                        targetTransitionComp.lastTarget];
                CamTargetingData targetOptions = 
                    camControllerComp.targets[targetTransitionComp.newTarget];
                
                // Default X curves are supplied only when the last target syncs both in and out.
                // Each curve falls from 1 at progress 0 to 0 at progress 1 and, with these
                // tangents, is 0.5 at the midpoint.
                if (lastTargetOptions.syncWithNewTargetInTransitionIn && lastTargetOptions.syncWithNewTargetInTransitionOut)
                {
                    if (targetTransitionComp.wantedDegreeXTransitionIn ==
                        null)
                    {
                        targetTransitionComp.wantedDegreeXTransitionIn =
                            new AnimationCurve(
                                new Keyframe(0, 1, 1, 1, 0, 0),
                                new Keyframe(1, 0, 1, 1, 0, 0));
                    }

                    if (targetTransitionComp.wantedDegreeXTransitionOut ==
                        null)
                    {
                        targetTransitionComp.wantedDegreeXTransitionOut =
                            new AnimationCurve(
                                new Keyframe(0, 1, 1, 1, 0, 0),
                                new Keyframe(1, 0, 1, 1, 0, 0));
                    }
                }

                // Picks the last target's offset when syncWithNewTargetInTransitionIn is set (t =
                // 0), otherwise the new target's (t = 1). Both branches of the finished check
                // below overwrite it.
                camControllerComp.penetrationOffset =
                    Vector3.Lerp(GetTargetByType(lastTargetOptions), 
                        GetTargetByType(targetOptions),
                        lastTargetOptions.syncWithNewTargetInTransitionIn ? 0 : 1);

                if (targetTransitionComp.wantedDegreeXTransitionIn != null)
                {
                    // The in curve scales the last target's degree by progress: with wantedDegreeX
                    // 40 and the default curve at progress 0.5, the result is 20. Without a curve,
                    // the last target's value is used as it is.
                    camControllerComp.wantedDegreeX =
                        lastTargetOptions.wantedDegreeX * targetTransitionComp.wantedDegreeXTransitionIn
                            .Evaluate(
                                (float)targetTransitionComp.ActualDuration /
                                targetTransitionComp.TotalDuration);
                }
                else
                {
                    camControllerComp.wantedDegreeX = lastTargetOptions.wantedDegreeX;
                }

                if (targetTransitionComp.wantedDegreeYTransitionIn != null)
                {
                    camControllerComp.wantedDegreeY =
                        lastTargetOptions.wantedDegreeY * targetTransitionComp.wantedDegreeYTransitionIn
                            .Evaluate(
                                (float)targetTransitionComp.ActualDuration /
                                targetTransitionComp.TotalDuration);
                }
                else
                {
                    camControllerComp.wantedDegreeY = lastTargetOptions.wantedDegreeY;
                }
                
                // If the current target is lost mid-transition (null or destroyed), the new target
                // takes over at once, along with its CharacterGroundController when it has one.
                if (camControllerComp.currentTarget.IsNullOrDestroyed())
                {
                    camControllerComp.currentTarget = targetTransitionComp.newTarget;
                    CharacterGroundController groundController = camControllerComp.currentTarget ? camControllerComp.currentTarget.GetComponent<CharacterGroundController>() : null;
                    camControllerComp.lastCharController = groundController;

                    // referenceForward takes the new target's value only when nothing is set yet.
                    if (camControllerComp.referenceForward == Reference.None)
                    {
                        camControllerComp.referenceForward =
                            targetOptions.referenceForward;
                    }
                }

                // The custom camera offset blends from the last target's details to the new one's
                // by progress; a side that does not override contributes Vector3.zero. Switching
                // from no override to an override with details (0,2,0) gives (0,1,0) halfway.
                camControllerComp.useCustomCamera = lastTargetOptions.overrideCustomCamera;
                camControllerComp.overridedCamera =
                    Vector3.Lerp(
                        lastTargetOptions.overrideCustomCamera ? lastTargetOptions.details : Vector3.zero,
                        targetOptions.overrideCustomCamera ?  targetOptions.details : Vector3.zero,
                        (float) targetTransitionComp.ActualDuration /
                        targetTransitionComp.TotalDuration);
                
                // On completion the transition component is removed, and each blended value is set
                // to the new target's final value.
                if (targetTransitionComp.TimerOut.Finished)
                {
                    entity.DelComponent<TargetTransitionComp>();

                    camControllerComp.useCustomCamera = targetOptions.overrideCustomCamera;

                    camControllerComp.penetrationOffset =
                        GetTargetByType(targetOptions);

                    // lastTarget records where the finished transition came from.
                    camControllerComp.lastTarget = targetTransitionComp.lastTarget;

                    camControllerComp.currentTarget =
                        targetTransitionComp.newTarget;
                    
                    CharacterGroundController groundController = camControllerComp.currentTarget ? camControllerComp.currentTarget.GetComponent<CharacterGroundController>() : null;
                    camControllerComp.lastCharController = groundController;

                    // Unity's bool test on the target is false for a null or destroyed object, so
                    // only a live target gets the disable handler.
                    if (camControllerComp.currentTarget)
                    {
                        camControllerComp.currentTarget
                            .TryGetComponent<IHandleAnyDisable>(
                                out IHandleAnyDisable 
                                    handleAnyDisable);

                        if (handleAnyDisable != null)
                        {
                            // The controller is told through HandleOnDisable whenever this target
                            // reports any disable.
                            handleAnyDisable.Disabled.OnAnyDisable += 
                                camControllerComp.HandleOnDisable;
                        }
                    }

                    // Final degrees are set only when an out curve exists; otherwise the value
                    // computed above in this frame stays.
                    if (targetTransitionComp.wantedDegreeXTransitionOut !=
                        null)
                        camControllerComp.wantedDegreeX = targetOptions.wantedDegreeX;
                    if (targetTransitionComp.wantedDegreeYTransitionOut !=
                        null)
                        camControllerComp.wantedDegreeY = targetOptions.wantedDegreeY;
                }
                else
                {
                    // While the blend runs, an out curve, when present, overwrites the in-curve
                    // value computed above, still scaling the last target's degree.
                    if (targetTransitionComp.wantedDegreeXTransitionOut != null)
                        camControllerComp.wantedDegreeX =
                            lastTargetOptions.wantedDegreeX * targetTransitionComp.wantedDegreeXTransitionOut
                                .Evaluate(
                                    (float) targetTransitionComp.ActualDuration /
                                    targetTransitionComp.TotalDuration);
                    
                    if (targetTransitionComp.wantedDegreeYTransitionOut != null)
                        camControllerComp.wantedDegreeY =
                            lastTargetOptions.wantedDegreeY * targetTransitionComp.wantedDegreeYTransitionOut
                                .Evaluate(
                                    (float) targetTransitionComp.ActualDuration /
                                    targetTransitionComp.TotalDuration);
                    
                    // Penetration offset blends linearly by progress: at progress 0.25 it sits a
                    // quarter of the way from the last target's offset to the new one's.
                    camControllerComp.penetrationOffset =
                        Vector3.Lerp(GetTargetByType(lastTargetOptions),
                            GetTargetByType(targetOptions),
                            (float) targetTransitionComp.ActualDuration /
                            targetTransitionComp.TotalDuration);

                    // The custom camera stays on during the blend if either end overrides it.
                    camControllerComp.useCustomCamera =
                        (lastTargetOptions.overrideCustomCamera || targetOptions.overrideCustomCamera);
                    
                    if (targetOptions.overrideCustomCamera)
                    {
                        camControllerComp.overridedCamera =
                            Vector3.Lerp(
                                Vector3.Lerp(lastTargetOptions.details,
                                    targetOptions.details,
                                    (float)targetTransitionComp.ActualDuration/
                                    targetTransitionComp.TotalDuration),
                                targetOptions.details,
                                -(float) targetTransitionComp.TimerOut.Actual /targetTransitionComp.TimerOut.Duration);
                    }
                    else
                    {
                        camControllerComp.overridedCamera =
                            Vector3.Lerp(Vector3.Lerp(lastTargetOptions.details,
                                    targetOptions.details,
                                    (float) targetTransitionComp.ActualDuration /
                                    targetTransitionComp.TotalDuration),
                                targetOptions.details,
                                -(float) targetTransitionComp
                                             .TimerOut.Actual /
                                targetTransitionComp.TimerOut.Duration);
                    }
                }
            });
            
            // Second pass over the same filter. It fills a missing current target from newTarget
            // and, for a live target, copies referenceForward from the CamTargetFollowLookComp.
            transitionFilter.ForEachEntity((Entity entity,
                ref CamControllerComp camControllerComp,
                ref TargetTransitionComp targetTransitionComp,
                ref CamTargetFollowLookComp camTargetFollowLookComp,
                ref TransformComp transformComp) =>
            {
                if (camControllerComp.currentTarget.IsNullCheck())
                {
                    camControllerComp.currentTarget = targetTransitionComp.newTarget;
                    
                    CharacterGroundController groundController = camControllerComp.currentTarget ? camControllerComp.currentTarget.GetComponent<CharacterGroundController>() : null;
                    camControllerComp.lastCharController = groundController;
                }

                Transform target =
                    camControllerComp.currentTarget;
                
                // Unity's bool test is false for a null or destroyed object, so without a live
                // target referenceForward is left as it is.
                if (target)
                {
                    camControllerComp.referenceForward =
                        camTargetFollowLookComp.referenceForward;
                }
            });

            // Each registered target that IsNullCheck reports as null raises a one-frame
            // ChangeCameraTargetEvent carrying the current target. The dictionary is only read
            // here, never changed.
            camControllerFilter.ForEachEntityComponent((Entity entity,
                ref CamControllerComp camTargetComp,
                ref TransformComp transformComp) =>
            {
                foreach (var kvp in camTargetComp.targets)
                {
                    if (kvp.Key.IsNullCheck())
                    {
                        entity.AddOneFrame<ChangeCameraTargetEvent>();
                        entity.GetOneFrame<ChangeCameraTargetEvent>().target =
                            camTargetComp.currentTarget;
                    }
                }
            });
        }
    }
}
