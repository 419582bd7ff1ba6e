using Pelnelin.Ecs;
using ZenreLin;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    /// <summary>
    /// The TriggerComp it adds reads the trigger messages of this object's colliders through a
    /// TriggerMono beside them.
    /// </summary>
    public class TriggerSerialized : SerializedComponent<TriggerComp>
    {
        public override object GetComponentData(World world)
        {
            var comp = new TriggerComp();
            comp.triggerMono = gameObject.DalAddComponentOnce<TriggerMono>();
            return comp;
        }
    }
}
