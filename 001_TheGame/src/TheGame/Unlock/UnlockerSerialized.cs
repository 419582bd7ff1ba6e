using Pelnelin.SelsaNex;
using Pelnelin.Ecs;
using DefaultNamespace;
using DefaultNamespace.Collection;

namespace TheGame.Unlock
{
    public class UnlockerSerialized : SerializedComponent<UnlockerComp>
    {
        public GameObjectEntity unlockableEntity;

        public override object GetComponentData(World world)
        {
            // Links to the content entity to unlock; unlockableEntity must be set in the inspector
            // or reading Entity fails.
            return new UnlockerComp
            {
                unlockableEntity = unlockableEntity.Entity,
            };
        }
    }
}
