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

        /// <summary>
        /// nTime is a normalized time for the fill and the hand.
        /// </summary>
        public void UpdateTime(float nTime)
        {
        }

        public void Destroy()
        {
        }

        /// <summary>
        /// Coroutine form of Destroy.
        /// </summary>
        private IEnumerator CDestroy()
        {
            return null;
        }
    }
}
