/*
 * Drives a UI watch from a normalized time. UpdateTime sets the fill and turns the hand, and
 * Destroy starts a coroutine that shrinks the watch, then destroys it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace TheGame.Scripts
{
    public class WatchMono : MonoBehaviour
    {
        [SerializeField]
        private Image fillImage;

        [SerializeField]
        private RectTransform handRotationPivot;

        public void UpdateTime(float nTime)
        {
            fillImage.fillAmount = nTime;
            // A negative z angle turns the hand clockwise: nTime 0.25 gives fill 0.25 and -90
            // degrees.
            handRotationPivot.localRotation = Quaternion.Euler(0f, 0f, -360f * nTime);
        }

        public void Destroy()
        {
            StartCoroutine(CDestroy());
        }

        /// <summary>
        /// Coroutine form of Destroy: the watch shrinks away over ShrinkSeconds, then goes.
        /// </summary>
        private IEnumerator CDestroy()
        {
            for (var t = 0f; t < ShrinkSeconds; t += Time.deltaTime)
            {
                // Scale falls linearly from 1 toward 0, e.g. at t = 0.1 it is 0.5; the object is
                // destroyed before the scale reaches exactly 0.
                transform.localScale = Vector3.one * (1f - t / ShrinkSeconds);
                yield return null;
            }
            Object.Destroy(gameObject);
        }

        private const float ShrinkSeconds = 0.2f;
    }
}
