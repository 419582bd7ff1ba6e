/*
 * Builds a holder's starting data: it holds nothing, and its hold position falls back to this
 * object's own transform when none is set.
 */
using Pelnelin.SelsaNex;
using Pelnelin.Ecs;

namespace TheGame.Scripts.Combine
{
    public class HolderSerialized : SerializedComponent<HolderComp>
    {
        /// <summary>The holder starts empty.</summary>
        public override object GetComponentData(World world)
        {
            return new HolderComp { holdPosition = serializedData.holdPosition != null ? serializedData.holdPosition : transform };
        }
    }
}
