/*
 * Authoring wrapper for HireCenterComp; GetComponentData returns the serialized data unchanged.
 */
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;

namespace TheGame.Scripts.AI
{
    public class HireCenterSerialized : SerializedComponent<HireCenterComp>
    {
        public override object GetComponentData(World world)
        {
            return serializedData;
        }
    }
}
