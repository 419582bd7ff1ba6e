/*
 * Component for a cutting station: transforms for the cut spot, the player spot, the knife and its
 * rest spot, plus the knife animator. CutterSerialized lets the inspector author it, while the
 * runtime flag cutting is not serialized.
 */
using Pelnelin.Ecs;
using UnityEngine;

namespace TheGame.Scripts.Cut
{
    [System.Serializable]
    public struct CutterComp : IComponent
    {
        public Transform cutPosTransform;
        public Transform playerPosTransform;
        public Transform knifeTransform;
        public Transform knifeRestPosTransform;

        public Animator knifeAnimator;

        /// <summary>A character is cutting on it now.</summary>
        [System.NonSerialized] public bool cutting;
    }

    public class CutterSerialized : Pelnelin.SelsaNex.SerializedComponent<CutterComp>
    {
    }
}
