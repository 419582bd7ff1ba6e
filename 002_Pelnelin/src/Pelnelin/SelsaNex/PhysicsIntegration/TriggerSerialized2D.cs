using Pelnelin.Ecs;
using ZenreLin;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    /// <summary>
    /// The TriggerComp2D it adds reads the trigger messages of this object's 2D colliders through a
    /// TriggerMono2D beside them.
    /// </summary>
    public class TriggerSerialized2D : SerializedComponent<TriggerComp2D>
    {
        public override object GetComponentData(World world)
        {
            var comp = new TriggerComp2D();
            comp.triggerMono = gameObject.DalAddComponentOnce<TriggerMono2D>();

            return comp;
        }
    }
}
