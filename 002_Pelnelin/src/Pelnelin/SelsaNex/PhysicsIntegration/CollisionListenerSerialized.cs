using Pelnelin.Ecs;
using System;
using UnityEngine;
using Object = UnityEngine.Object;

#if UNITY_EDITOR
using UnityEditor;
#endif
namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    public class CollisionListenerSerialized : SerializedComponent<CollisionListenerComp>
    {
        public Rigidbody rigidBody;

        private void OnValidate()
        {
#if UNITY_EDITOR
            if (world == null && EditorApplication.isPlaying)
            {
                EcsGlobalInstances.Get(this.gameObject.scene).Add(this);
                return;
            }

            if (EditorApplication.isPlaying)
                return;

            var entity = GetEntity(this.gameObject.scene);
            if (entity != Entity.Null)
            {
                world.DelEntity(entity);
            }

            EcsGlobalInstances.Get(this.gameObject.scene).Remove(this);
            GetEntity(this.gameObject.scene);
#endif
        }

        public override object GetComponentData(World world)
        {
            var collisionListener = new CollisionListenerComp();
            collisionListener.rigidBody = rigidBody;
            return collisionListener;
        }
    }
}
