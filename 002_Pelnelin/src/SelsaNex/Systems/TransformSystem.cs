using Pelnelin.SelsaNex.Components;

namespace SelsaNex.Systems
{
    public class TransformSystem : Pelnelin.Ecs.System
    {
        public override void PreAwake()
        {
            
        }

        /// <summary>
        /// Takes the component by ref, so it can change the stored value in place.
        /// </summary>
        private static void CustomReset(ref TransformComp comp)
        {
            
        }
    }
}
