using System.Collections.Generic;
using Pelnelin.Ecs;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif


namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    public class Rigidbody2DSerialized : SerializedComponent<Rigidbody2DComp>
    {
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

            var entity = GetEntity(gameObject.scene);
            if (entity != Entity.Null)
            {
                world.DelEntity(entity);
            }

            EcsGlobalInstances.Get(this.gameObject.scene).Remove(this);
            GetEntity(this.gameObject.scene);
#endif
        }
    }
}
