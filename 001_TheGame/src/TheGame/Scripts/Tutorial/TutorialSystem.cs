using System.Collections.Generic;
using BelmeLia;
using Pelnelin.SelsaNex.Input;
using TheGame.Scripts.Interaction;
using UnityEngine;
using Ecs = Pelnelin.Ecs;

namespace TheGame.Scripts.Tutorial
{
    public partial class TutorialSystem : Ecs.System
    {
        private readonly Ecs.Filter<InteractionAreaComp> interactionAreaFilter;
        private readonly Ecs.Filter<TutorialInteractionComp> tutorialInteractionFilter;
        private readonly Ecs.Filter<JoystickListenerComp, Pelnelin.SelsaNex.Components.TransformComp> playerFilter;
        private readonly List<TutorialPoint> tutorialPoints;

        public static bool TutorialActive;
        private Vector3 arrowTargetPos;
        private Transform arrowTransform;
        private readonly Vector3[] visibleAreaPolygon;
        private readonly PrefabReferences prefabReferences;
        private readonly Dictionary<Ecs.Entity, Ecs.Entity> interactableToAreaMap;

        /// <summary>
        /// Starts the tutorial when "TutorialComplete" is unset or false, or when "HasRated" is
        /// below zero. Any other run leaves TutorialActive as it was and never starts the Tutorial
        /// routine.
        /// </summary>
        public override void Start()
        {
            if (!PelnelinPlayerPrefs.GetBool("TutorialComplete") ||
                PelnelinPlayerPrefs.GetInt("HasRated", 0) < 0)
            {
                TutorialActive = true;

                // The list is sorted by tutorialIndex so the points are taken in index order no
                // matter how they were listed. Points that share an index keep no set order
                // between them, because List.Sort is not stable.
                tutorialPoints.Sort((t1, t2) => { return t1.tutorialIndex.CompareTo(t2.tutorialIndex); });

                // Every tutorial interaction starts at index -1 and with an interaction limit of
                // -1, so nothing is armed until the Tutorial routine sets it.
                tutorialInteractionFilter.For((Ecs.Entity tutorialEntity, ref TutorialInteractionComp tutorialInteractionComp) =>
                {
                    tutorialInteractionComp.tutorialIndex = -1;
                    ref var interactionComp = ref tutorialEntity.Unbox<InteractionComp>();
                    interactionComp.InteractionLimit = -1;
                });

                Run(Tutorial());
            }
        }

        public override void Update()
        {
            if (TutorialActive)
            {
                // Runs only while TutorialActive is set. The static flag is shared by everything
                // that reads it.
                playerFilter.For((Ecs.Entity playerEntity, ref JoystickListenerComp _, ref Pelnelin.SelsaNex.Components.TransformComp transformComp) =>
                {
                    var playerPos = transformComp.tr.position;
                    var effectedInteractionAreaEntities = new List<Ecs.Entity>();

                    interactionAreaFilter.For((Ecs.Entity interactionAreaEntity, ref InteractionAreaComp interactionAreaComp) =>
                    {
                        if (interactionAreaComp.InInteractionArea(playerPos))
                        {
                            effectedInteractionAreaEntities.Add(interactionAreaEntity);

                            interactionAreaEntity.Bind((Ecs.Entity tutorialEntity, ref TutorialInteractionComp tutorialInteractionComp) =>
                            {
                                // When the player stands in the area a tutorial step is meant to
                                // activate on finish, that step's index is reset to -1.
                                if (interactionAreaEntity == tutorialInteractionComp.EntityToActiveOnFinish)
                                {
                                    tutorialInteractionComp.tutorialIndex = -1;
                                }
                            });
                        }
                    });

                    // Two passes over the areas the player stands in. Pass 0 takes every state
                    // whose request holder is empty and hands it to the player. Pass 1 matches the
                    // states the player now holds and sets their holder back to empty. Each state
                    // therefore ends up with its auto-interact limit applied, its range at 0 and
                    // no holder.
                    for (int i = 0; i < 2; i++)
                    {
                        var effected = i == 0;

                        foreach (var effectedInteractionAreaEntity in effectedInteractionAreaEntities)
                        {
                            effectedInteractionAreaEntity.Bind(
                                (Ecs.Entity entity, ref InteractionAreaComp effectedInteractionAreaComp) =>
                                {
                                    // This inner i hides the outer pass counter, so the state
                                    // index in here is separate from the pass.
                                    for (var i = 0; i < effectedInteractionAreaComp.stateSettings.Length; i++)
                                    {
                                        if ((effectedInteractionAreaComp.stateSettings[i].requestHolder ==
                                             Ecs.Entity.Null.zero && effected) ||
                                            effectedInteractionAreaComp.stateSettings[i].requestHolder ==
                                            playerEntity)
                                        {
                                            effectedInteractionAreaComp.SetInteractionLimitAndInteractProgress(
                                                effectedInteractionAreaComp.stateSettings[i].autoInteractLimit, i);

                                            effectedInteractionAreaComp.SetAutoInteractRange(0, i);

                                            effectedInteractionAreaComp.SetRequestHolder(
                                                effected
                                                    ? playerEntity
                                                    : Ecs.Entity.Null.zero, i);
                                        }
                                    }
                                });
                        }
                    }
                });
            }
        }
    }
}
