using Pelnelin.SelsaNex;
using Pelnelin.Ecs;

namespace TheGame.Scripts.AI
{
    public class UpgradeSerialized : SerializedComponent<HelperUpgradeComp>
    {
        public GameObjectEntity upgradeTargetEntity;
        
        /// <summary>
        /// The station as set in the Inspector, selling to upgradeTargetEntity (the buyer when not
        /// set).
        /// </summary>
        public override object GetComponentData(World world)
        {
            var comp = serializedData;
            if (upgradeTargetEntity != null)
            {
                upgradeTargetEntity.Convert(world);
                comp.upgradeTargetEntity = upgradeTargetEntity.Entity;
            }
            return comp;
        }
    }
}
