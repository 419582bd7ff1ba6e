using Pelnelin.SelsaNex;
using Pelnelin.Ecs;
using DefaultNamespace;

namespace TheGame.Unlock
{
    public class UnlockableContentSerialized : SerializedComponent<UnlockableContentComp>
    {
        public GameObjectEntity contentEntity;

        public override object GetComponentData(World world)
        {
            // Always starts locked; contentEntity is not copied into the component.
            return new UnlockableContentComp();
        }
    }
}
