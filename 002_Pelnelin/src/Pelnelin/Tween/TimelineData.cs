/*
 * Serializable timeline settings; SerializeReference lets tweens hold subclasses of the abstract
 * TweenData.
 */
using UnityEngine;

namespace Pelnelin.Tween
{
    [System.Serializable]
    public class TimelineData
    {
        public bool isLocal;
        public TimeLine.LoopType loopType;
        public int loopCount;

        [SerializeReference]
        public TweenData[] tweens;
    }
}
