using System.Collections;
using UnityEngine;

namespace Pelnelin.Ecs
{
    /// <summary>
    /// A system of a world. The SystemManager fills its Filter fields and the services it reads before
    /// PreAwake, then calls its hooks.
    /// </summary>
    public abstract class System
    {
        public World World { get; internal set; }

        /// <summary>The player's entity, or Entity.Null while there is none.</summary>
        public Entity PlayerEntity => World.PlayerEntity;

        /// <summary>The number of frames the world has updated.</summary>
        public int frame => World.frame;

        /// <summary>Runs before Awake: set CustomReset hooks and pools here.</summary>
        public virtual void PreAwake() { }
        public virtual void Awake() { }
        public virtual void Start() { }
        /// <summary>Runs before the other systems' Update.</summary>
        public virtual void PreUpdate() { }
        public virtual void Update() { }
        public virtual void LateUpdate() { }
        public virtual void FixedUpdate() { }

        /// <summary>Runs the routine on the world's coroutine runner.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(routine);

        /// <summary>A routine that waits the seconds, then runs the action (start it with StartCoroutine).</summary>
        public IEnumerator DoAfterTime(float seconds, global::System.Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }
    }
}
