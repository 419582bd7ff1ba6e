using Pelnelin.Ecs;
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
            
        }

        private void Start()
        {
            
        }

        private void Update()
        {
            
        }

        private void FixedUpdate()
        {
            
        }

        private void LateUpdate()
        {
            
        }

        private void OnDestroy()
        {
            
        }
    }
}
