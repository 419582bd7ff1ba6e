using Pelnelin.SelsaNex;
using Pelnelin.Ecs;

namespace TheGame.Unlock
{
    public class UnlockerSerialized : SerializedComponent<UnlockerComp>
    {
        public GameObjectEntity unlockableEntity;

        public override object GetComponentData(World world)
        {
            // Links to the content entity to unlock; unlockableEntity must be set in the inspector
            // or reading Entity fails. The rest is as set in the Inspector.
            var comp = serializedData;
            unlockableEntity.Convert(world);
            comp.unlockableEntity = unlockableEntity.Entity;
            return comp;
        }
    }
}
