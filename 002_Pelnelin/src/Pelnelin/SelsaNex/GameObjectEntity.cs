using Pelnelin.Ecs;
using Pelnelin.SelsaNex.Components;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Pelnelin.SelsaNex
{
    /// <summary>
    /// Makes its GameObject an entity: a TransformComp and the data of every SerializedComponent and
    /// SerializedTag on the object; then every SerializedAction on it acts on the entity. It happens
    /// when the world starts, or when the object wakes in a running world (Instantiate). Destroying
    /// the GameObject destroys the entity.
    /// </summary>
    [DisallowMultipleComponent]
    public class GameObjectEntity : MonoBehaviour
    {
        public Entity Entity { get; private set; }

        private void Awake()
        {
            if (World.Active != null) Convert(World.Active);
        }

        private void OnDestroy()
        {
            Entity.world?.DestroyEntity(Entity);
        }

        /// <summary>The GameObject no longer stands for its entity: destroying it leaves the entity.</summary>
        public void Unbind()
        {
            Entity = Entity.Null;
        }

        /// <summary>Turns every GameObjectEntity of the scene (active or not) into an entity of the world.</summary>
        public static void ConvertScene(World world, Scene scene)
        {
            foreach (var root in scene.GetRootGameObjects())
                foreach (var goe in root.GetComponentsInChildren<GameObjectEntity>(true))
                    goe.Convert(world);
        }

        public void Convert(World world)
        {
            if (world.Exists(Entity)) return;
            Entity = world.NewEntity();
            Entity.AddComponent(new TransformComp { transform = transform, gameObjectEntity = this });
            foreach (var serialized in GetComponents<SerializedComponent>())
            {
                var data = serialized.GetComponentData(world);
                if (data != null) world.AddComponent(Entity, serialized.GetComponentId(), data);
            }
            foreach (var tag in GetComponents<SerializedTag>()) world.AddTag(Entity, tag.GetTagId());
            foreach (var action in GetComponents<SerializedAction>()) action.Action(world, Entity);
        }
    }
}
