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
        /// <summary>The entity that holds the character's stack.</summary>
        [NonSerialized] public Entity stackEntity;
        /// <summary>The character's rotation when the level started, which it turns back to when idle.</summary>
        [NonSerialized] public Quaternion initialRotation;
        /// <summary>Where the character is steered this frame: the joystick's direction for the player.</summary>
        [NonSerialized] public Vector3 move;
        /// <summary>Busy with an interaction (making a juice): it starts no other.</summary>
        [NonSerialized] public bool isBusy;

        /// <summary>The level's base speeds and carrying capacity, which upgrades raise later.</summary>
        public void TakeBaseStats(BelmeLia.LevelSettings levelSettings)
        {
            movementSpeed = levelSettings.playerMovementSpeed;
            cutSpeed = levelSettings.playerCuttingSpeed;
            stackEntity.GetComponent<TheGame.Scripts.Stack.StackComp>().capacity = levelSettings.playerCapacity;
        }
    }

    /// <summary>
    /// Makes its entity a character: the stack it carries is on `stack` (this object when not
    /// set), and its idle rotation is the one the character transform has at the start.
    /// </summary>
    public class CharacterSerialized : Pelnelin.SelsaNex.SerializedComponent<CharacterComp>
    {
        public Pelnelin.SelsaNex.GameObjectEntity stack;

        public override object GetComponentData(World world)
        {
            var comp = serializedData;
            var stackHolder = stack != null ? stack : GetComponent<Pelnelin.SelsaNex.GameObjectEntity>();
            stackHolder.Convert(world);
            comp.stackEntity = stackHolder.Entity;
            comp.initialRotation = (comp.characterTransform != null ? comp.characterTransform : transform).rotation;
            return comp;
        }
    }
}
