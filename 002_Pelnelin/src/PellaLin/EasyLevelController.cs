using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using UnityEngine;

namespace PellaLin
{
    /// <summary>
    /// Subclasses supply OnInject and AddSystems; world and manager are public fields that can be
    /// set in the inspector.
    /// </summary>
    public abstract class EasyLevelController : MonoBehaviour
    {
        public World world;
        public SystemManager manager;

        public abstract void OnInject();
        public abstract void AddSystems();

        /// <summary>
        /// Unity calls Awake, Start, Update, FixedUpdate, LateUpdate and OnDestroy by name even
        /// though they are private.
        /// </summary>
        private void Awake()
        {
            world = new World(this);
            manager = new SystemManager(world);
            OnInject();
            AddSystems();
            GameObjectEntity.ConvertScene(world, gameObject.scene);
        }

        /// <summary>
        /// The systems' PreAwake, Awake and Start run here, after every object of the scene is
        /// awake and an entity.
        /// </summary>
        private void Start()
        {
            manager.Start();
        }

        private void Update()
        {
            manager.Update();
        }

        private void FixedUpdate()
        {
            manager.FixedUpdate();
        }

        private void LateUpdate()
        {
            manager.LateUpdate();
        }

        private void OnDestroy()
        {
            world.Destroy();
        }
    }
}
