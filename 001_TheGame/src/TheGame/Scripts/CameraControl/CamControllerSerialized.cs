using Pelnelin.SelsaNex.Conversion;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;

namespace TheGame.Scripts.CameraControl
{
    public class CamControllerSerialized : SerializedComponent<CamControllerComp>
    {
        /// <summary>
        /// Inspector field; its entity becomes the component's target entity.
        /// </summary>
        public GameObjectEntity targetEntity;
        
     
        public override object GetComponentData(World world)
        {
            // The target is the converted entity, so runtime data does not point at the authored
            // object.
            if (targetEntity != null)
                serializedData.targetEntity = targetEntity.Entity;
            return serializedData;
        }
    }
}
