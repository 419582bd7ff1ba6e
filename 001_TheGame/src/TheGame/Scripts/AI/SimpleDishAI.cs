/*
 * Runs a helper character through a fixed dish recipe: fetch each ingredient, cut it, combine,
 * take a plate and serve a table, with a trash step when the dish can no longer be finished.
 * SimpleDishAIComp holds each entity's state and ingredient index. SimpleDishAISystem queries the
 * shared aiInteractionMap for stations and items, stores a target in the entity's
 * GoAndInteractComp, and issues one-frame intents once Update's reach check flags that target.
 * Each AI pass first tests the trash condition, then runs the current state's transitions, then
 * its actions. After each pass Update raises a wait flag and does nothing while it stays set, and
 * Awake schedules one extra pass right after the map is refreshed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZenreLin.Extension;
using ZenreLin.Utils;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;
using TheGame.Scripts.CarrySystem;
using TheGame.Scripts.Character;
using TheGame.Scripts.Cut;
using TheGame.Scripts.Dish;
using TheGame.Scripts.Intent;
using TheGame.Scripts.Interaction;
using TheGame.Scripts.Ingredient;
using UnityEngine;

namespace TheGame.Scripts.AI
{
    /// <summary>
    /// Per-entity AI state. ChangeState assigns the state and, in the same call, clears
    /// actionsExecuted and restarts waitBeforeStateAction, so every state entered through it starts
    /// with a fresh flag and a fresh timer.
    /// </summary>
    [Serializable]
    public struct SimpleDishAIComp : IComponent
    {
        /// <summary>
        /// States in the order a normal round visits them. Trash is entered only from Cut, Combine
        /// or Feed, when UpdateAI's check finds that the dish can no longer be finished.
        /// </summary>
        public enum State
        {
            GetIngredient,
            Cut,
            Combine,
            GetPlate,
            Feed,
            Trash,
        }
        
        /// <summary>
        /// Recipe whose IngredientScriptables list sets the order of ingredients and, through its
        /// Count, how many fetch-and-cut rounds happen before Combine.
        /// </summary>
        public DishScriptable dishScriptable;
        /// <summary>
        /// Position in dishScriptable.IngredientScriptables. CutTransitions advances it, and
        /// FeedTransitions and TrashActions reset it to 0. On reaching Combine it equals the list's
        /// Count, which is why CombineActions reads the entry before it.
        /// </summary>
        [NonSerialized] public int currentIngredientIdx;
        /// <summary>
        /// Replaced and started by each ChangeState call, using the wait passed there.
        /// </summary>
        public Timer waitBeforeStateAction;
        
        /// <summary>
        /// Index into aiInteractionMap.feeders for the table this entity serves; FeedActions and
        /// the Feed part of the trash check read it.
        /// </summary>
        [NonSerialized] public int tableId;
        public State state;
        /// <summary>
        /// Set by an Actions method when its work is done and read by the matching Transitions
        /// method. Because transitions run before actions within a pass, a flag set in one pass is
        /// seen in the next; ChangeState clears it.
        /// </summary>
        public bool actionsExecuted;

        public void ChangeState(State newState, float waitBeforeStateActionDuration)
        {
            state = newState;
            actionsExecuted = false;
            // A new Timer replaces the old one, so no countdown from the previous state carries
            // over. The trash switch passes 0 here.
            waitBeforeStateAction = new Timer(waitBeforeStateActionDuration);
            waitBeforeStateAction.Start();
        }
    }

    /// <summary>
    /// Authoring wrapper for SimpleDishAIComp; the serialized struct is handed back as it is.
    /// </summary>
    public class SimpleDishAISerialized : SerializedComponent<SimpleDishAIComp>
    {
        public override object GetComponentData(World world)
        {
            return serializedData;
        }
    }

    public partial class SimpleDishAISystem : Pelnelin.Ecs.System
    {
        private readonly Filter<SimpleDishAIComp> simpleDishAIFilter;
        private readonly Filter<GoAndInteractComp, TransformComp>
            goToInteractionFilter;
        private readonly Filter<InteractionAreaComp, TransformComp>
            interactionAreaFilter;
        /// <summary>
        /// Shared view of the scene's stations and items (ingredients, plates, cutter, combiner,
        /// feeders, trash, dish-ready tables). Every AI entity reads it for targets, counts and
        /// station progress.
        /// </summary>
        private readonly AIInteractionMap aiInteractionMap;

        /// <summary>
        /// Raised after each pass in Update, with SearchWait started at the same moment; while it
        /// is true Update returns at once.
        /// </summary>
        private bool wait = false;
        
        //Tuning variables
        private const float RadiusDecreaseSpeed = .25f;
        private const float AgentRadius = 1.5f;
        
        public override void Awake()
        {
            base.Awake();
            
            // Schedules a map refresh followed by one AI pass, half a second after the system
            // wakes.
            StartCoroutine(UpdateMapAndStartAI());
        }

        /// <summary>
        /// Waits 0.5 s of scaled game time, refreshes aiInteractionMap so lookups see the current
        /// scene, then runs UpdateAI once for every AI entity.
        /// </summary>
        private IEnumerator UpdateMapAndStartAI()
        {
            yield return new WaitForSeconds(.5f);

            aiInteractionMap.UpdateMap();
            
            simpleDishAIFilter.ForEachEntityComponent(UpdateAI);
        }
        
        /// <summary>
        /// Horizontal distance. Vector3 parameters are copies, so zeroing their y leaves the
        /// caller's vectors untouched. For (0,5,0) and (3,0,4) it returns 5.
        /// </summary>
        private static float GroundDistance(Vector3 p1, Vector3 p2)
        {
            p1.y = p2.y = 0;
            return (p1 - p2).magnitude;
        }

        /// <summary>
        /// One AI pass and one reach check, then the wait flag is raised, so nothing further runs
        /// until it is cleared.
        /// </summary>
        public override void Update()
        {
            if (wait)
                return;
            
            simpleDishAIFilter.ForEachEntityComponent(UpdateAI);

            goToInteractionFilter.ForEachEntity((Entity entity,
                ref GoAndInteractComp goToInteractionComp,
                ref TransformComp transformComp) =>
            {
                // Only entities that already hold a target are checked. targetIsReached is set to
                // true only here, and every Actions method sets it back to false when it stores a
                // new target.
                if (goToInteractionComp.interactionTransform.HasValue)
                {
                    var groundTransform = transformComp.transform;
                    var groundPos = groundTransform.position;
                    groundPos.y = 0;
                    var otherPos = goToInteractionComp.interactionTransform.Value.position;
                    otherPos.y = 0;
                    // The reach threshold is the squared length of the sum of both transforms'
                    // XZ() scales. Comparing squared lengths avoids a square root, and both
                    // positions have y set to 0, so height differences are ignored.
                    var minDistanceSqr =
                        (goToInteractionComp.interactionTransform.Value.scale.XZ()
                         + groundTransform.scale.XZ()).sqrMagnitude;

                    if ((groundPos - otherPos)
                        .sqrMagnitude <
                        (minDistanceSqr))
                    {
                        goToInteractionComp.targetIsReached = true;
                    }
                }
            });

            // Raised only after a full pass, so the reach flags written above are in place before
            // the next AI pass reads them.
            wait = true;
            StartCoroutine(SearchWait());
        }

        private void UpdateAI(Entity entity, ref SimpleDishAIComp aiComp)
        {
            // 1 when the CarryComp's current entity, or the JumpToCarryPosComp's current entity,
            // is a plate or plate-trash, so an item still in flight is counted; 0 otherwise.
            int playerHasPlate = entity.HasFilterCompRef<CarryComp>() && (entity.GetCompRef<CarryComp>().current.HasComponent<PlateComp>() || entity.GetCompRef<CarryComp>().current.HasComponent<PlateTrashComp>())
                                 || entity.HasComponent<JumpToCarryPosComp>() && (entity.GetComponent<JumpToCarryPosComp>().current.HasComponent<PlateComp>() || entity.GetComponent<JumpToCarryPosComp>().current.HasComponent<PlateTrashComp>())
                ? 1
                : 0;
            // The same test, for an IngredientComp or FeedIngredientComp item.
            int playerHasIngredient = entity.HasFilterCompRef<CarryComp>() && (entity.GetCompRef<CarryComp>().current.HasComponent<IngredientComp>() || entity.GetCompRef<CarryComp>().current.HasComponent<FeedIngredientComp>())
                                 || entity.HasComponent<JumpToCarryPosComp>() && (entity.GetComponent<JumpToCarryPosComp>().current.HasComponent<IngredientComp>() || entity.GetComponent<JumpToCarryPosComp>().current.HasComponent<FeedIngredientComp>())
                ? 1
                : 0;
            // Counts include the held item, so a plate in hand keeps plateCountInScene above zero,
            // and that alone blocks the trash condition below.
            var plateCountInScene = aiInteractionMap.plates.GetItemsCount() + playerHasPlate;
            var ingredientCountInScene = aiInteractionMap.indgredientsInScene.GetItemsCount() + playerHasIngredient;

            // True only for a carried IngredientComp whose scriptable belongs to this entity's
            // dish; ingredients of other dishes do not count.
            bool ingredientInPlayerHand = entity.HasFilterCompRef<CarryComp>() && entity.GetCompRef<CarryComp>().current.HasComponent<IngredientComp>() && aiComp.dishScriptable
                .IngredientScriptables.Contains(
                    entity.GetCompRef<CarryComp>().current.GetComponent<IngredientComp>().scriptable);
            bool plateInPlayerHand = entity.HasFilterCompRef<CarryComp>() && entity.GetCompRef<CarryComp>().current.HasComponent<PlateComp>();

            // Trash is forced only when all of these hold: no dish-ready table; no plate anywhere;
            // loose ingredients (the held one excluded) are zero or fewer than the recipe needs;
            // not in Cut or Combine with empty hands; no valid trash interaction position; state
            // is Cut, Combine or Feed; and that state's station has more than 0.5 s left.
            bool destroyedDish =
                aiInteractionMap.dishReadyTables.GetItemsCount() <= 0 &&
                plateCountInScene == 0 &&
                (ingredientCountInScene - playerHasIngredient==
                   0 ||
                 (ingredientCountInScene - playerHasIngredient) <
                 aiComp.dishScriptable
                     .IngredientScriptables.Count) &&
                !(aiComp.state is SimpleDishAIComp.State.Combine or
                      SimpleDishAIComp.State.Cut && !plateInPlayerHand
                  && !ingredientInPlayerHand) && 
                !aiInteractionMap.trash.IsValidInteractionPosition(
                    out InteractionAreaComp trashInteraction, out _, out _) && 
                aiComp.state != SimpleDishAIComp.State.GetPlate && 
                aiComp.state != SimpleDishAIComp.State.GetIngredient &&
                aiComp.state != SimpleDishAIComp.State.Trash &&
                (aiComp.state != SimpleDishAIComp.State.Cut || ((1f - aiInteractionMap.cutter.GetCurrentProgress()) * aiInteractionMap.cutter.GetTimerForProgressScaling()) - aiInteractionMap.cutter.GetTimer() > .5f) &&
                (aiComp.state != SimpleDishAIComp.State.Combine || ((1f - aiInteractionMap.combiner.GetCurrentProgress()) * aiInteractionMap.combiner.GetTimerForProgressScaling()) - aiInteractionMap.combiner.GetTimer() > .5f) &&
                (aiComp.state != SimpleDishAIComp.State.Feed || ((1f - aiInteractionMap.feeders[aiComp.tableId].GetCurrentProgress()) * aiInteractionMap.feeders[aiComp.tableId].GetTimerForProgressScaling()) - aiInteractionMap.feeders[aiComp.tableId].GetTimer() > .5f);

            // A station's remaining time is (1 - progress) × GetTimerForProgressScaling() -
            // GetTimer(). For progress 0.6, scaling 5 and timer 1 it is 0.4 × 5 - 1 = 1, above
            // 0.5. The switch uses a wait of 0, so TrashTransitions and TrashActions run in this
            // same pass.
            if (destroyedDish)
            {
                aiComp.ChangeState(SimpleDishAIComp.State.Trash, 0);
            }
            
            // Transitions run before actions, so a state entered here performs its first actions
            // in this same pass. A flag set by actions is seen only by the next pass's
            // transitions.
            switch (aiComp.state)
            {
                case SimpleDishAIComp.State.GetIngredient:
                    GetIngredientTransitions(entity, ref aiComp);
                    break;
                case SimpleDishAIComp.State.Cut:
                    CutTransitions(entity, ref aiComp);
                    break;
                case SimpleDishAIComp.State.Combine:
                    CombineTransitions(entity, ref aiComp);
                    break;
                case SimpleDishAIComp.State.GetPlate:
                    GetPlateTransitions(entity, ref aiComp);
                    break;
                case SimpleDishAIComp.State.Feed:
                    FeedTransitions(entity, ref aiComp);
                    break;
                case SimpleDishAIComp.State.Trash:
                    TrashTransitions(entity, ref aiComp);
                    break;
            }
            
            switch (aiComp.state)
            {
                case SimpleDishAIComp.State.GetIngredient:
                    GetIngredientActions(entity, ref aiComp);
                    break;
                case SimpleDishAIComp.State.Cut:
                    CutActions(entity, ref aiComp);
                    break;
                case SimpleDishAIComp.State.Combine:
                    CombineActions(entity, ref aiComp);
                    break;
                case SimpleDishAIComp.State.GetPlate:
                    GetPlateActions(entity, ref aiComp);
                    break;
                case SimpleDishAIComp.State.Feed:
                    FeedActions(entity, ref aiComp);
                    break;
                case SimpleDishAIComp.State.Trash:
                    TrashActions(entity, ref aiComp);
                    break;
            }
        }

        /// <summary>
        /// Moves on to Cut once actionsExecuted is set. GetIngredientActions also switches to Cut
        /// directly when the ingredient is reached.
        /// </summary>
        private void GetIngredientTransitions(Entity entity,
            ref SimpleDishAIComp aiComp)
        {
            if (aiComp.actionsExecuted)
            {
                aiComp.ChangeState(SimpleDishAIComp.State.Cut, 1f);
            }
        }

        /// <summary>
        /// Two-step pattern shared by every Actions method. With no target yet, it looks up the
        /// closest matching position, stores it in GoAndInteractComp and returns. On later passes,
        /// once Update's reach check has flagged that target, it acts.
        /// </summary>
        private void GetIngredientActions(Entity entity,
            ref SimpleDishAIComp aiComp)
        {
            if (entity.GetFilterCompRef<GoAndInteractComp>().interactionTransform.HasValue == false)
            {
                //  Try to find transform
                var closestTransform =
                    aiInteractionMap.indgredientsInScene.GetClosestPositionInSceneOf(aiComp.dishScriptable
                        .IngredientScriptables[aiComp.currentIngredientIdx]);

                // With no match nothing is stored, so the lookup repeats on the next pass until
                // one appears.
                if (closestTransform != null)
                {
                    entity.GetFilterCompRef<GoAndInteractComp>().interactionTransform =
                        closestTransform;
                    // Cleared so that a reach flag left from the previous target cannot trigger an
                    // action before the entity gets close to this one.
                    entity.GetFilterCompRef<GoAndInteractComp>().targetIsReached = false;
                }

                return;
            }

            if (entity.GetFilterCompRef<GoAndInteractComp>().targetIsReached)
            {
                // Do what "should" be done when reached
                entity.AddOneFrame<GetIngredientIntent>();
                // The one-frame intent carries the ingredient to take, chosen by
                // currentIngredientIdx.
                entity.GetOneFrame<GetIngredientIntent>().toGet =
                    aiComp.dishScriptable.IngredientScriptables[aiComp.currentIngredientIdx];

                // Switches to Cut with a 1.25 s wait. currentIngredientIdx stays put, so Cut looks
                // for a cutter position for the same ingredient.
                aiComp.ChangeState(SimpleDishAIComp.State.Cut, 1.25f);
            }
        }

        /// <summary>
        /// Looks up a cutter position for the current ingredient. On reaching it, the method issues
        /// a CutIntent at ten times the target speed and marks the work done.
        /// </summary>
        private void CutActions(Entity entity, ref SimpleDishAIComp aiComp)
        {
            if (entity.GetFilterCompRef<GoAndInteractComp>().interactionTransform.HasValue == false)
            {
                //  Try to find transform
                var closestTransform =
                    aiInteractionMap.cutter.GetClosestPositionInSceneOf(aiComp.dishScriptable
                        .IngredientScriptables[aiComp.currentIngredientIdx]);

                if (closestTransform != null)
                {
                    entity.GetFilterCompRef<GoAndInteractComp>().interactionTransform =
                        closestTransform;
                    entity.GetFilterCompRef<GoAndInteractComp>().targetIsReached = false;
                }

                return;
            }

            if (entity.GetFilterCompRef<GoAndInteractComp>().targetIsReached)
            {
                // Do what "should" be done when reached
                entity.AddOneFrame<CutIntent>();
                // The same multiplier of 10 is used for the combine and feed intents.
                entity.GetOneFrame<CutIntent>().targetSpeedMultiplier = 10f;

                // CutTransitions moves on to the next ingredient, or to Combine after the last.
                aiComp.actionsExecuted = true;
            }
        }

        /// <summary>
        /// Example with three ingredients: after cutting index 2 the index becomes 3, which is not
        /// below Count 3, so the next state is Combine. After index 0 or 1 the next state is
        /// GetIngredient, for the following ingredient.
        /// </summary>
        private void CutTransitions(Entity entity, ref SimpleDishAIComp aiComp)
        {
            if (aiComp.actionsExecuted)
            {
                aiComp.currentIngredientIdx++;

                if (aiComp.currentIngredientIdx <
                    aiComp.dishScriptable.IngredientScriptables.Count)
                {
                    aiComp.ChangeState(SimpleDishAIComp.State.GetIngredient,
                        1f);
                }
                else
                {
                    aiComp.ChangeState(SimpleDishAIComp.State.Combine, 1f);
                }
            }
        }

        /// <summary>
        /// Reads the entry before currentIngredientIdx because CutTransitions has already moved
        /// past the last ingredient; with three ingredients it reads index 2. The action at the
        /// combiner is issued as a CutIntent.
        /// </summary>
        private void CombineActions(Entity entity, ref SimpleDishAIComp aiComp)
        {
            if (entity.GetFilterCompRef<GoAndInteractComp>().interactionTransform.HasValue == false)
            {
                //  Try to find transform
                var closestTransform =
                    aiInteractionMap.combiner.GetClosestPositionInSceneOf(aiComp.dishScriptable
                        .IngredientScriptables[aiComp.currentIngredientIdx - 1]);

                if (closestTransform != null)
                {
                    entity.GetFilterCompRef<GoAndInteractComp>().interactionTransform =
                        closestTransform;
                    entity.GetFilterCompRef<GoAndInteractComp>().targetIsReached = false;
                }

                return;
            }

            if (entity.GetFilterCompRef<GoAndInteractComp>().targetIsReached)
            {
                // Do what "should" be done when reached
                entity.AddOneFrame<CutIntent>();
                entity.GetOneFrame<CutIntent>().targetSpeedMultiplier = 10f;
            }
        }

        /// <summary>
        /// Moves on to GetPlate once actionsExecuted is set.
        /// </summary>
        private void CombineTransitions(Entity entity,
            ref SimpleDishAIComp aiComp)
        {
            if (aiComp.actionsExecuted)
            {
                aiComp.ChangeState(SimpleDishAIComp.State.GetPlate, 1f);
            }
        }

        /// <summary>
        /// Looks up the closest plate with no ingredient filter. On reaching it, the method issues
        /// GetPlateIntent and switches straight to Feed after 1.25 s.
        /// </summary>
        private void GetPlateActions(Entity entity, ref SimpleDishAIComp aiComp)
        {
            if (entity.GetFilterCompRef<GoAndInteractComp>().interactionTransform.HasValue == false)
            {
                //  Try to find transform
                var closestTransform =
                    aiInteractionMap.plates.GetClosestPositionInSceneOf();

                if (closestTransform != null)
                {
                    entity.GetFilterCompRef<GoAndInteractComp>().interactionTransform =
                        closestTransform;
                    entity.GetFilterCompRef<GoAndInteractComp>().targetIsReached = false;
                }

                return;
            }

            if (entity.GetFilterCompRef<GoAndInteractComp>().targetIsReached)
            {
                // Do what "should" be done when reached
                entity.AddOneFrame<GetPlateIntent>();

                aiComp.ChangeState(SimpleDishAIComp.State.Feed, 1.25f);
            }
        }

        /// <summary>
        /// Also moves to Feed when actionsExecuted is set, but with a 1 s wait instead of 1.25 s.
        /// </summary>
        private void GetPlateTransitions(Entity entity,
            ref SimpleDishAIComp aiComp)
        {
            if (aiComp.actionsExecuted)
            {
                aiComp.ChangeState(SimpleDishAIComp.State.Feed, 1f);
            }
        }

        /// <summary>
        /// Targets the feeder of this entity's table, chosen by tableId. On reaching it, the method
        /// issues a FeedIntent at ten times the target speed.
        /// </summary>
        private void FeedActions(Entity entity, ref SimpleDishAIComp aiComp)
        {
            if (entity.GetFilterCompRef<GoAndInteractComp>().interactionTransform.HasValue == false)
            {
                //  Try to find transform
                var closestTransform =
                    aiInteractionMap.feeders[aiComp.tableId].GetClosestPositionInSceneOf();

                if (closestTransform != null)
                {
                    entity.GetFilterCompRef<GoAndInteractComp>().interactionTransform =
                        closestTransform;
                    entity.GetFilterCompRef<GoAndInteractComp>().targetIsReached = false;
                }

                return;
            }

            if (entity.GetFilterCompRef<GoAndInteractComp>().targetIsReached)
            {
                // Do what "should" be done when reached
                entity.AddOneFrame<FeedIntent>();
                entity.GetOneFrame<FeedIntent>().targetSpeedMultiplier = 10f;
            }
        }

        private void FeedTransitions(Entity entity,
            ref SimpleDishAIComp aiComp)
        {
            if (aiComp.actionsExecuted)
            {
                // After serving, the helper waits 2 s and starts the dish over from its first
                // ingredient.
                aiComp.currentIngredientIdx = 0;
                aiComp.ChangeState(
                    SimpleDishAIComp.State.GetIngredient, 2f);
            }
        }

        /// <summary>
        /// Looks up the closest trash position; on reaching it, the method issues TrashIntent.
        /// </summary>
        private void TrashActions(Entity entity, ref SimpleDishAIComp aiComp)
        {
            if (entity.GetFilterCompRef<GoAndInteractComp>().interactionTransform.HasValue == false)
            {
                //  Try to find transform
                var closestTransform =
                    aiInteractionMap.trash.GetClosestPositionInSceneOf();

                if (closestTransform != null)
                {
                    entity.GetFilterCompRef<GoAndInteractComp>().interactionTransform =
                        closestTransform;
                    entity.GetFilterCompRef<GoAndInteractComp>().targetIsReached = false;
                }

                return;
            }

            if (entity.GetFilterCompRef<GoAndInteractComp>().targetIsReached)
            {
                // Do what "should" be done when reached
                entity.AddOneFrame<TrashIntent>();

                // Back to fetching ingredients after the dish is thrown away, from the first one.
                aiComp.currentIngredientIdx = 0;
                aiComp.ChangeState(SimpleDishAIComp.State.GetIngredient,
                    1.25f);
            }
        }

        /// <summary>
        /// Leaves currentIngredientIdx unchanged, whereas TrashActions resets it to 0 before
        /// switching.
        /// </summary>
        private void TrashTransitions(Entity entity,
            ref SimpleDishAIComp aiComp)
        {
            if (aiComp.actionsExecuted)
            {
                aiComp.ChangeState(
                    SimpleDishAIComp.State.GetIngredient, 1f);
            }
        }
    }
}
