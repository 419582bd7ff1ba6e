using Pelnelin.SelsaNex;
using Pelnelin.Ecs;

namespace TheGame.Unlock
{
    public class UnlockableContentSerialized : SerializedComponent<UnlockableContentComp>
    {
        public GameObjectEntity contentEntity;

        public override object GetComponentData(World world)
        {
            // Always starts locked; the content (converted now, as it may start hidden) is what
            // unlocking shows.
            var comp = serializedData;
            comp.unlock = comp.unlocked = false;
            if (contentEntity != null)
            {
                contentEntity.Convert(world);
                comp.contentEntity = contentEntity.Entity;
            }
            return comp;
        }
    }
}
