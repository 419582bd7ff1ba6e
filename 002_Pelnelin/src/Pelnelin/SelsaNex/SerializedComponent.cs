using Pelnelin.SelsaNex;
using Pelnelin.Ecs;
using UnityEngine;

namespace Pelnelin.SelsaNex
{
    /// <summary>
    /// Needs a GameObjectEntity on the same object, which Unity adds with this.
    /// </summary>
    [RequireComponent(typeof(GameObjectEntity))]
    public abstract class SerializedComponent : MonoBehaviour
    {
        public bool add;
        public abstract object GetComponentData(World world);
        public abstract int GetComponentId();
    }

    /// <summary>
    /// Hands the inspector value of T to the entity. A subclass overrides GetComponentData where the
    /// value needs converting (references to other GameObjects become entities).
    /// </summary>
    public abstract class SerializedComponent<T> : SerializedComponent where T : struct
    {
        public T serializedData;

        public override object GetComponentData(World world) => serializedData;

        public override int GetComponentId() => EcsModule.Instance.GetComponentId(typeof(T));
    }
}
