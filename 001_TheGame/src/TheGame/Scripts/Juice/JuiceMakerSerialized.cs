using Pelnelin.SelsaNex;
using Pelnelin.Ecs;
using UnityEngine;

namespace TheGame.Scripts.Juice
{
    /// <summary>
    /// Serialized settings for a juice maker entity.
    /// </summary>
    public class JuiceMakerSerialized : SerializedComponent<JuiceMakerComp>
    {
        /// <summary>
        /// Entity holding the juice maker, assigned in the inspector.
        /// </summary>
        public GameObjectEntity holderEntity = null;
    }
}
