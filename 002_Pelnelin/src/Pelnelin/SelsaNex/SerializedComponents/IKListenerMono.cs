using System;
using UnityEngine;

namespace Pelnelin.SelsaNex.SerializedComponents
{
    /// <summary>Hands on the Animator's inverse-kinematics pass, for code that sets IK goals.</summary>
    public class IKListenerMono : MonoBehaviour
    {
        public event Action<int> onAnimatorIK;

        private void OnAnimatorIK(int layerIndex)
        {
            onAnimatorIK?.Invoke(layerIndex);
        }
    }
}
