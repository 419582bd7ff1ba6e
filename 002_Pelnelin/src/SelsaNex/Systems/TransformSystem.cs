using Pelnelin.SelsaNex.Components;

namespace SelsaNex.Systems
{
    public class TransformSystem : Pelnelin.Ecs.System
    {
        public override void PreAwake()
        {
            TransformComp.CustomReset = CustomReset;
        }

        /// <summary>
        /// Takes the component by ref, so it can change the stored value in place. When an entity
        /// loses its transform (destroyed or unbound), its GameObject stops standing for it.
        /// </summary>
        private static void CustomReset(ref TransformComp comp)
        {
            if (comp.gameObjectEntity != null)
                comp.gameObjectEntity.Unbind();
            comp.gameObjectEntity = null;
        }
    }
}
