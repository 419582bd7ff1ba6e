using System;
using UnityEngine;
using Pelnelin;
using Pelnelin.Ecs;

namespace TheGame.Scripts.Character
{
    [Serializable]
    public struct CharacterComp : IComponent
    {
        public Transform characterTransform;
        public Transform handTransform;
        /// <summary>
        /// NonSerialized speeds are not set in the Inspector and start at 0.
        /// </summary>
        [NonSerialized] public float movementSpeed;
        [NonSerialized] public float cutSpeed;
    }
}
