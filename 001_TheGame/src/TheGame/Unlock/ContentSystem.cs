/*
 * Keeps each content entity's shown state in step with its requested unlock flag. On every update
 * it compares the requested flag with the applied one. Only when they differ does it play an
 * effect at the entity's position, record the new state and toggle the content and wall
 * GameObjects. Because the two flags then match, each change is acted on once rather than every
 * frame.
 */
using Pelnelin.SelsaNex.Components;
using Pelnelin.Ecs;
using UnityEngine;

namespace TheGame.Unlock
{
    /// <summary>
    /// Plays an effect whenever the requested unlock state of a content entity differs from the
    /// state it last applied, and shows its content (and takes its wall away) while unlocked.
    /// </summary>
    public class ContentSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<UnlockableContentComp, TransformComp> interactableContentInitFilter;
        private readonly Filter<UnlockableContentComp> unlockFilter;

        public override void Update()
        {
            unlockFilter.ForEach(UpdateContent);
        }

        private void UpdateContent(Entity entity, ref UnlockableContentComp unlockableContentComp)
        {
            if (unlockableContentComp.unlock == true && unlockableContentComp.unlocked == false)
            {
                EffectManager.Play(entity.GetComponent<TransformComp>().transform.position);
                unlockableContentComp.unlocked = true;
                Apply(ref unlockableContentComp);
            }
            else if (unlockableContentComp.unlock == false && unlockableContentComp.unlocked == true)
            {
                EffectManager.Play(entity.GetComponent<TransformComp>().transform.position);
                unlockableContentComp.unlocked = false;
                Apply(ref unlockableContentComp);
            }
        }

        /// <summary>
        /// Content and wall are always opposites: unlocked shows the content entity's GameObject
        /// (only if it has a transform) and hides the wall, and locked does the reverse.
        /// </summary>
        private static void Apply(ref UnlockableContentComp unlockableContentComp)
        {
            if (unlockableContentComp.contentEntity.HasComponent<TransformComp>())
                unlockableContentComp.contentEntity.GetComponent<TransformComp>().transform.gameObject.SetActive(unlockableContentComp.unlocked);
            if (unlockableContentComp.wall != null)
                unlockableContentComp.wall.SetActive(!unlockableContentComp.unlocked);
        }
    }
}
