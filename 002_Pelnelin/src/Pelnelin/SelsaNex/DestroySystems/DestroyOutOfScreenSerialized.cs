/*
 * Inspector holder for DestroyOutOfScreenComp; it declares its own boundSize apart from
 * serializedData.boundSize.
 */
using Pelnelin.Ecs;
using UnityEngine;
namespace Pelnelin.SelsaNex.DestroySystems
{
    public class DestroyOutOfScreenSerialized : SerializedComponent<DestroyOutOfScreenComp>
    {
       public Vector3 boundSize;
    }
}
