using Pelnelin.SelsaNex.Components;
using Pelnelin.Ecs;
using BelmeLia;
using DefaultNamespace;
using TheGame.Scripts.TestMode;
using UnityEngine;

namespace TheGame.Unlock
{
    /// <summary>
    /// Plays a reveal effect once each time a table moves from hidden to revealed.
    /// </summary>
    public class TableContentSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<TableContentComp> tableContentUnlockedFilter;
        private readonly Filter<TableContentComp, RevealTableComp> tableRevealFilter;
        private PriceSystem priceSystem;

        public override void Awake()
        {
            // The price system is taken from world game object slot 2, so that slot must hold a
            // PriceSystem.
            priceSystem = World.GetGameObject(2).GetComponent<PriceSystem>();
        }

        public override void Update()
        {
            tableRevealFilter.Iterate(RevealTable);
        }

        private void RevealTable(Entity entity, ref TableContentComp tableContentComp, ref RevealTableComp revealComp)
        {
            if (tableContentComp.revealed == false && revealComp.reveal == true)
            {
                tableContentComp.revealed = true;
                // The effect is queued on the price system's command sequence, so it plays in
                // order after earlier queued commands.
                priceSystem.sequence.AllocCommandUnity(() =>
                {
                    EffectManager.Play(gameManager: GameManager.instance);
                });
            }

            // Clearing revealed lets a later reveal play the effect again.
            if (tableContentComp.revealed == true && revealComp.reveal == false)
            {
                tableContentComp.revealed = false;
            }
        }
    }
}
