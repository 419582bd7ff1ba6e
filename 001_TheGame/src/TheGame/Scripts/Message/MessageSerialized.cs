using Pelnelin.SelsaNex;
using Pelnelin.Ecs;
using UnityEngine;

namespace TheGame.Scripts.Message
{
    /// <summary>
    /// Serialized settings for a floating message that follows a character.
    /// </summary>
    public class MessageSerialized : SerializedComponent<MessageComp>
    {
        /// <summary>
        /// Seconds the message stays before it is destroyed.
        /// </summary>
        public float duration = 3f;
    }
}
