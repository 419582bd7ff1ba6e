using System;
using Pelnelin.Ecs;
using Pelnelin.Ecs.PelnelinIntegration;
using Pelnelin.SelsaNex;
using Object = UnityEngine.Object;
using BelmeLia;
using Plugins;

namespace TheGame.Scripts.Tutorial
{
    public class TutorialInteractionSerialized : Pelnelin.SelsaNex.SerializedComponent<TutorialInteractionComp>
    {
        /// <summary>
        /// Entity the tutorial points the player to.
        /// </summary>
        public GameObjectEntity interactableEntity;

        /// <summary>
        /// Builds the component data for the given world.
        /// </summary>
        public override object GetComponentData(World world)
        {
            return null;
        }

        /// <summary>
        /// Scene view only; this has no effect in builds.
        /// </summary>
        private void OnDrawGizmos()
        {
        }
    }
}
