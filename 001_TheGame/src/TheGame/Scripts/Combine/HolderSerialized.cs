using Pelnelin.SelsaNex;
using Pelnelin.Ecs;

namespace TheGame.Scripts.Combine
{
    /// <summary>
    /// Serialized holder. GetComponentData always returns null.
    /// </summary>
    public class HolderSerialized : SerializedComponent<HolderComp>
    {
        public override object GetComponentData(World world)
        {
            return null;
        }
    }
}
