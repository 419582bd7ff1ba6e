using Pelnelin.Ecs;
using ZenreLin;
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
            // Unity sends collision messages to the rigidbody's object, so the listener sits there.
            var collisionListener = new CollisionListenerComp();
            collisionListener.listenerMono = (rigidBody != null ? rigidBody.gameObject : gameObject).DalAddComponentOnce<CollisionListenerMono>();
            return collisionListener;
        }
    }
}
