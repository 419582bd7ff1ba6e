using System.Collections;
using System.Runtime.CompilerServices;
using ZenreLin;
using ZenreLin.Utils;
using Google.Play.Review;
using TheGame.Scripts.Save;
using TheGame.Scripts.Services.Ads;
using TheGame.Scripts.Shop;
using UnityEngine;
using UnityEngine.UI;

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
        }

        public override void Update()
        {
#if UNITY_EDITOR
        if (Input.GetKeyDown(KeyCode.R))
        {
            StartCoroutine(Review());
        }
#endif

            if (timer.Update(frame))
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

            if (!SaveUtils.IsKeyAvailable(PlayerStringKeys.FirstReview))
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

                SaveUtils.SetString(PlayerStringKeys.FirstReview, "Saved");

                yield break;
            }
        }
    }
}
