using Pelnelin.SelsaNex;
using Pelnelin.Ecs;

namespace TheGame.Scripts.CarrySystem
{
    /// <summary>
    /// Serialized carry.
    /// </summary>
    public class CarrySerialized : SerializedComponent<CarryComp>
    {
        /// <summary>The carrier starts empty, with its capacity from the inspector.</summary>
        public override object GetComponentData(World world)
        {
            return new CarryComp { entities = new System.Collections.Generic.List<Entity>(), movementPath = new System.Collections.Generic.List<UnityEngine.Vector3>(), capacity = serializedData.capacity };
        }
    }
}
