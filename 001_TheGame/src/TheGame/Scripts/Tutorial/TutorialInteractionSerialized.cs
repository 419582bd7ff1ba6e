/*
 * At conversion for a world, converts the referenced GameObjectEntity, then stores its entity in
 * the serialized tutorial interaction data that is returned.
 */
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;

namespace TheGame.Scripts.Tutorial
{
    public class TutorialInteractionSerialized : Pelnelin.SelsaNex.SerializedComponent<TutorialInteractionComp>
    {
        public GameObjectEntity interactableEntity;

        public override object GetComponentData(World world)
        {
            var comp = serializedData;
            interactableEntity.Convert(world);
            comp.interactableEntity = interactableEntity.Entity;
            return comp;
        }

        private void OnDrawGizmos()
        {
        }
    }
}
