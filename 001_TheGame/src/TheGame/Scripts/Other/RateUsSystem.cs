using System.Collections;
using BelmeLia;
using ZenreLin.Utils;
using Google.Play.Review;
using UnityEngine;

namespace TheGame.Scripts.Other
{
    // ReSharper disable once InconsistentNaming
    public class RateUsSystem : Pelnelin.Ecs.System
    {
        public Timer timer;

        private bool reviewSend;
        private ReviewManager reviewManager;

        public override void Awake()
        {
            reviewSend = false;
            timer = new Timer { interval = RemoteConfigWrapper.RateUsDelay };
        }

        public override void Update()
        {
#if UNITY_EDITOR
        if (Input.GetKeyDown(KeyCode.R))
        {
            StartCoroutine(Review());
        }
#endif

            if (timer.Update(Time.deltaTime))
            {
                StartCoroutine(Review());
            }
        }

        private IEnumerator Review()
        {
            if (reviewSend)
            {
                yield break;
            }

            // Asked once: PlayerData.ShowRateUs tells that the review flow was shown.
            if (!PlayerData.ShowRateUs)
            {
                reviewManager = new ReviewManager();
                var requestFlowOperation = reviewManager.RequestReviewFlow();
                yield return requestFlowOperation;
                if (requestFlowOperation.Error != ReviewErrorCode.NoError)
                {
                    yield break;
                }

                var launchFlowOperation = reviewManager.LaunchReviewFlow(requestFlowOperation.GetResult());
                yield return launchFlowOperation;

                reviewSend = true;

                PlayerData.ShowRateUs = true;

                yield break;
            }
        }
    }
}
