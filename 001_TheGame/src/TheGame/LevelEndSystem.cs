/*
 * Watches for the end of the level on each update. On the first completion or failure event, it
 * records the outcome in the shared LevelState and starts a coroutine that waits, reports to
 * analytics and opens the matching popup. Completion is checked before failure, so if both events
 * arrive in one update the level counts as completed.
 */
using System.Collections;
using System.Collections.Generic;
using Pelnelin.Ecs;
using BelmeLia;
using TheGame.Scripts.Services;
using UnityEngine;

namespace TheGame
{
    public class LevelEndSystem : Pelnelin.Ecs.System
    {
        private readonly PrefabReferences prefabReferences;
        private readonly LevelState levelState;

        /// <summary>
        /// The level's end comes as an event: LevelCompleteEvent or LevelFailedEvent, sent through
        /// the world's events.
        /// </summary>
        public override void Update()
        {
            // Once either outcome is recorded, no more events are read, so the level end is
            // handled only once.
            if (levelState.isCompleted || levelState.isFailed)
                return;
            foreach (var completed in World.events.ListenEvent<LevelCompleteEvent>())
            {
                levelState.isCompleted = true;
                levelState.State = LevelController.States.LevelCompleted;
                World.coroutineRunner.StartCoroutine(LevelComplete(completed.delay));
                // Returning here leaves any further events of this pass unread.
                return;
            }
            foreach (var failed in World.events.ListenEvent<LevelFailedEvent>())
            {
                levelState.isFailed = true;
                levelState.State = LevelController.States.LevelFailed;
                World.coroutineRunner.StartCoroutine(LevelFailed(failed.delay));
                return;
            }
        }
        
        /// <summary>
        /// Confetti and an effect at the camera, then after the delay the next level is unlocked
        /// and the complete popup shows.
        /// </summary>
        private IEnumerator LevelComplete(float delay)
        {
            foreach (var particleSystem in prefabReferences.confetties)
            {
                particleSystem.Play(); 
            }

            EffectManager.Play(Camera.main.transform.position);
            // The wait is 0.3 seconds shorter than the requested delay after the effects start;
            // for example, a delay of 1.5 gives a 1.2 second wait.
            yield return new WaitForSeconds(delay - 0.3f);
            AnalyticsService.SendLevelComplete(CustomSceneManager.CurrentLevel);
            CustomSceneManager.LevelComplete();
            Object.Instantiate(prefabReferences.levelCompletePopup);
        }
        
        private IEnumerator LevelFailed(float delay)
        {
            yield return new WaitForSeconds(2);
            AnalyticsService.SendLevelFailed(CustomSceneManager.CurrentLevel);
            Object.Instantiate(prefabReferences.levelFailedPopup);
        }
    }
}
