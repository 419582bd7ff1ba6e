using Pelnelin.SelsaNex.Conversion;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;

namespace TheGame.Scripts.CameraControl
{
    public class CamControllerSerialized : SerializedComponent<CamControllerComp>
    {
        /// <summary>
        /// Inspector field; it is not used when building the component data.
        /// </summary>
        public GameObjectEntity targetEntity;
        
     
        public override object GetComponentData(World world)
        {
            // Remaps the forward reference to the converted entity, so runtime data does not point
            // at the authored object.
            if(!serializedData.referenceForward.IsNull())
                serializedData.referenceForward = refConversions[serializedData.referenceForward];
            return serializedData;
        }
    }
}
