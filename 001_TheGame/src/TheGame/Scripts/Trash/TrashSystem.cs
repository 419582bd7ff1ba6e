using BelmeLia;
using TheGame.Scripts.Interaction;
using UnityEngine;
using SerializedComponents = Pelnelin.SelsaNex.SerializedComponents;
using Ecs = Pelnelin.Ecs;

namespace TheGame.Scripts.Trash
{
    public class TrashSystem : Ecs.System
    {
        private readonly Ecs.Filter<TrashComp, InteractionComp, SerializedComponents.AnimatorComp> trashFilter;

        public override void Update()
        {
            trashFilter.For((Ecs.Entity entity, ref TrashComp trashComp, ref InteractionComp interactWithCharacterComp,
                ref SerializedComponents.AnimatorComp animatorComp) =>
            {
                trashComp.animationSeconds -= Time.deltaTime;

                // Fires once per trash item. animationSeconds is pushed to float.MaxValue below,
                // so the timer cannot reach zero again.
                if (trashComp.animationSeconds <= 0)
                {
                    int currentMoneyCount;
                    var preMoneyCount = currentMoneyCount = PelnelinPlayerPrefs.GetInt("Money");
                    // The reward is paid half a second later. It is the sum of the item's
                    // dropQuantities, so drops of 2, 3 and 5 add 10.
                    Delay(0.5f, () =>
                    {
                        var moneyCountCache = 0;
                        foreach (var dropQuantity in entity.Unbox<EcsUnity.PickupableResourceCreator>().dropQuantities)
                        {
                            moneyCountCache += dropQuantity;
                        }

                        // The closure holds its own copies of the two counts, and they are equal
                        // on the first run. The reward is added once unless the count already
                        // matches the expected total.
                        if (currentMoneyCount != preMoneyCount + moneyCountCache)
                        {
                            PelnelinPlayerPrefs.AddInt("Money", moneyCountCache);
                            currentMoneyCount = PelnelinPlayerPrefs.GetInt("Money");
                        }
                    });

                    trashComp.animationSeconds = float.MaxValue;

                    // The trash count is stored before the event is sent, so the first item
                    // cleared reports a counter of 1.
                    PelnelinPlayerPrefs.SetInt("CrtTrash", PelnelinPlayerPrefs.GetInt("CrtTrash") + 1);
                    TheGame.Scripts.Services.AnalyticsService.SendUnlockEvent("Trash", Levels.TotalGameLevelToPelnelinLevel + 1,
                        PelnelinPlayerPrefs.GetInt("CrtTrash", 0));
                }
            });
        }
    }
}
