using Pelnelin.Ecs;
using UnityEngine;
using ZenreLin;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex.SerializedComponents;
using Pelnelin.SelsaNex.DestroySystems;

namespace Pelnelin.SelsaNex.DestroySystems
{
    public class DestroyTogetherSerialized : SerializedComponent<DestroyTogetherComp>
    {
        public GameObjectEntity gameObjectEntity;

        /// <summary>
        /// The paired object is made an entity first if it is not one yet, so its entity can be
        /// passed on.
        /// </summary>
        public override object GetComponentData(Pelnelin.Ecs.World world)
        {
            gameObjectEntity.Convert(world);
            return new DestroyTogetherComp { entity = gameObjectEntity.Entity };
        }
    }
}
