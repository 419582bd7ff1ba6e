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

        /// <summary>The message lives for duration seconds from when it appears.</summary>
        public override object GetComponentData(World world)
        {
            var comp = serializedData;
            comp.timer = new ZenreLin.Utils.Timer(duration);
            return comp;
        }
    }
}
