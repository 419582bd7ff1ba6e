using Pelnelin.Ecs;
using UnityEngine;
using ZenreLin;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex.SerializedComponents;
using Pelnelin.SelsaNex.DestroySystems;
using Pelnelin.SelsaNex.Extensions;

namespace Pelnelin.SelsaNex.DestroySystems
{
    public class DestroyTogetherSerialized : SerializedComponent<DestroyTogetherComp>
    {
        public GameObjectEntity gameObjectEntity;

        /// <summary>
        /// Returns null instead of a DestroyTogetherComp, so gameObjectEntity is not passed on from
        /// this method.
        /// </summary>
        public override object GetComponentData(Pelnelin.Ecs.World world) => null;
    }
}
