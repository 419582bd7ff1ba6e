using Pelnelin.SelsaNex;
using Pelnelin.Ecs;

namespace TheGame.Scripts.CarrySystem
{
    /// <summary>
    /// Serialized carry. GetComponentData always returns null.
    /// </summary>
    public class CarrySerialized : SerializedComponent<CarryComp>
    {
        public override object GetComponentData(World world)
        {
            return null;
        }
    }
}
