using Pelnelin.SelsaNex;
using Pelnelin.Ecs;

namespace TheGame.Scripts.AI
{
    public class UpgradeSerialized : SerializedComponent<HelperUpgradeComp>
    {
        public GameObjectEntity upgradeTargetEntity;
        
        /// <summary>
        /// Adds no component data of its own when converted.
        /// </summary>
        public override object GetComponentData(World world)
        {
            return null;
        }
    }
}
