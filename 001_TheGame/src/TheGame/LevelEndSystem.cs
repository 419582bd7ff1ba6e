using System.Collections;
using System.Collections.Generic;
using Pelnelin.Ecs;
using BelmeLia;
using TheGame.Timer;
using UnityEngine;

namespace TheGame
{
    /// <summary>
    /// Plays confetti and a camera effect when the level completes, or waits after a failure, then
    /// transfers to scene 4 in both cases.
    /// </summary>
    public class LevelEndSystem : Pelnelin.Ecs.System
    {
        private readonly PrefabReferences prefabReferences;
        private bool levelCompleted;

        public override void Awake()
        {
            // The event hub is taken from world game object slot 4, so that slot must hold an
            // EventSys when Awake runs.
            EventSys eventSys = World.GetGameObject(4).GetComponent<EventSys>();
            eventSys.LevelCompleted += () =>
            {
                // Runs on the world's coroutine runner because a system is not a MonoBehaviour and
                // cannot start coroutines itself.
                World.coroutineRunner.StartCoroutine(LevelComplete(2));
            };

            eventSys.LevelFailed += () =>
            {
                Debug.Log("FAİLED");
                World.coroutineRunner.StartCoroutine(LevelFailed(0));
            };
        }

        public override void Update()
        {
        }
        
        private IEnumerator LevelComplete(float delay)
        {
            foreach (var particleSystem in prefabReferences.confetties)
            {
                particleSystem.Play(); 
            }

            EffectManager.Play(GameManager.mainCam.firstElement);
            // The wait is shortened by 0.3 seconds, so a delay of 2 waits 1.7 seconds; a delay
            // below 0.3 gives a negative wait that finishes at once.
            yield return new WaitForSeconds(delay - 0.3f);
            SceneTransferSystem.TransferScene(4);
        }
        
        private IEnumerator LevelFailed(float delay)
        {
            // The delay parameter is not used here; failure always waits a fixed 2 seconds.
            yield return new WaitForSeconds(2);
            SceneTransferSystem.TransferScene(4);
        }
    }
}
