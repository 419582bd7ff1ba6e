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

        /// <summary>The holder the juice goes on is passed on as an entity.</summary>
        public override object GetComponentData(World world)
        {
            var comp = serializedData;
            holderEntity.Convert(world);
            comp.holderEntity = holderEntity.Entity;
            return comp;
        }
    }
}
