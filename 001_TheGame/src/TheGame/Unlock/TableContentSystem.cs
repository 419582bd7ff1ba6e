using Pelnelin.SelsaNex.Components;
using Pelnelin.Ecs;
using DefaultNamespace;
using UnityEngine;

namespace TheGame.Unlock
{
    /// <summary>
    /// Reveals a table once it is unlocked (UnlockSystem starts loading its scene content beside
    /// the level): its reveal effect plays once, its sign goes, its tilt fades in, and once the
    /// content is in, the price system prices its unlockers.
    /// </summary>
    public class TableContentSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<TableContentComp> tableContentUnlockedFilter;
        private readonly Filter<TableContentComp, RevealTableComp> tableRevealFilter;
        private PriceSystem priceSystem;

        public override void Awake()
        {
            World.GetSystem(out priceSystem);
        }

        public override void Update()
        {
            tableRevealFilter.ForEach(RevealTable);
        }

        private void RevealTable(Entity entity, ref TableContentComp tableContentComp, ref RevealTableComp revealComp)
        {
            if (tableContentComp.revealed == false && revealComp.reveal == true)
            {
                tableContentComp.revealed = true;
                // The reveal effect plays where the table stands.
                EffectManager.Play(entity.GetComponent<TransformComp>().transform.position);
            }

            // Clearing revealed lets a later reveal play the effect again.
            if (tableContentComp.revealed == true && revealComp.reveal == false)
            {
                tableContentComp.revealed = false;
            }

            if (tableContentComp.sign != null)
                tableContentComp.sign.SetActive(false);

            if (tableContentComp.tilt != null)
            {
                var color = tableContentComp.tilt.color;
                color.a = Mathf.Lerp(revealComp.tiltAlphaStart, 1f, revealComp.timer.GetAsPercent());
                tableContentComp.tilt.color = color;
            }

            if (!revealComp.timer.Finished || revealComp.sceneLoadingOperation != null && !revealComp.sceneLoadingOperation.isDone)
                return;
            if (tableContentComp.lineRenderer != null)
                tableContentComp.lineRenderer.enabled = false;
            // The unlockers of the scene just loaded get their prices.
            priceSystem?.UpdatePrices(Object.FindObjectsOfType<UnlockerSerialized>());
            entity.DelComponent<RevealTableComp>();
        }
    }
}
