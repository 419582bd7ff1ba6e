using System.Collections;
using System.Collections.Generic;
using BelmeLia;
using TheGame.Scripts.Services;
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
        private readonly List<TutorialPoint> tutorialPoints = new List<TutorialPoint>();

        public static bool TutorialActive;
        private Vector3 arrowTargetPos;
        private Transform arrowTransform;
        private readonly Vector3[] visibleAreaPolygon;
        private readonly PrefabReferences prefabReferences;
        private readonly Dictionary<Ecs.Entity, Ecs.Entity> interactableToAreaMap = new Dictionary<Ecs.Entity, Ecs.Entity>();

        private const float ArrowHeight = 2f;

        /// <summary>
        /// Starts the tutorial while the level's save says it is to be shown
        /// (LevelSaveData.ShowTutorial). Any other run leaves TutorialActive as it was and never
        /// starts the Tutorial routine.
        /// </summary>
        public override void Start()
        {
            if (LevelSaveData.ShowTutorial)
            {
                TutorialActive = true;

                interactionAreaFilter.ForEach((Ecs.Entity areaEntity, ref InteractionAreaComp interactionAreaComp) =>
                    interactableToAreaMap[interactionAreaComp.interactableEntity] = areaEntity);
                tutorialInteractionFilter.ForEach((Ecs.Entity tutorialEntity, ref TutorialInteractionComp tutorialInteractionComp) =>
                {
                    interactableToAreaMap.TryGetValue(tutorialInteractionComp.interactableEntity, out var areaEntity);
                    tutorialPoints.Add(new TutorialPoint
                    {
                        tutorialEntity = tutorialEntity, interactableEntity = tutorialInteractionComp.interactableEntity,
                        interactionAreaEntity = areaEntity, message = tutorialInteractionComp.message
                    });
                });

                // The list is sorted by order so the points are taken in order no matter how they
                // were listed. Points that share an order keep no set order between them, because
                // List.Sort is not stable.
                tutorialPoints.Sort((t1, t2) => { return t1.tutorialEntity.GetComponent<TutorialInteractionComp>().order.CompareTo(t2.tutorialEntity.GetComponent<TutorialInteractionComp>().order); });

                StartCoroutine(Tutorial());
            }
        }

        /// <summary>
        /// The arrow points at each step's interactable in turn, with its message shown; a step is
        /// done when the player interacts there. At the end the tutorial is saved as done and
        /// reported.
        /// </summary>
        private IEnumerator Tutorial()
        {
            arrowTransform = Object.Instantiate(prefabReferences.tutorialArrowPrefab).transform;
            foreach (var point in tutorialPoints)
            {
                arrowTargetPos = point.interactableEntity.GetComponent<Pelnelin.SelsaNex.Components.TransformComp>().transform.position;
                if (point.message != null) point.message.SetActive(true);
                while (!point.interactableEntity.GetComponent<InteractionComp>().interactingCharacters.Contains(PlayerEntity))
                    yield return null;
                if (point.message != null) point.message.SetActive(false);
            }
            Object.Destroy(arrowTransform.gameObject);
            TutorialActive = false;
            LevelSaveData.ShowTutorial = false;
            LevelSaveData.Save();
            AnalyticsService.SendTutorialEnd();
        }

        /// <summary>While the tutorial runs its arrow stands over the current step.</summary>
        public override void Update()
        {
            if (TutorialActive && arrowTransform != null)
                arrowTransform.position = arrowTargetPos + Vector3.up * ArrowHeight;
        }
    }
}
