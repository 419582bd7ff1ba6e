using Pelnelin.Ecs;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    /// <summary>
    /// The TriggerComp it adds carries no scene references from this component.
    /// </summary>
    public class TriggerSerialized : SerializedComponent<TriggerComp>
    {
        public override object GetComponentData(World world)
        {
            var comp = new TriggerComp();
            return comp;
        }
    }
}
