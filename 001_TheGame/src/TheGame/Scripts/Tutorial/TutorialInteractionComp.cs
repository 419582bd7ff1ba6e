/*
 * TutorialInteractionComp marks a tutorial step with an order, the interactable it points to and a
 * message object. TutorialPoint groups those with the tutorial entity and the interaction-area
 * entity.
 */
using Pelnelin.Ecs;
using UnityEngine;

namespace TheGame.Scripts.Tutorial
{
    [System.Serializable]
    public struct TutorialInteractionComp: IComponent
    {
        public int order;

        //The points which will perform interaction, pathfinding etc. goes here
        public Entity interactableEntity;
        public GameObject message;
    }
    public struct TutorialPoint
    {
        public Entity tutorialEntity;

        public Entity interactableEntity;
        public Entity interactionAreaEntity;
        public GameObject message;

    }
}
