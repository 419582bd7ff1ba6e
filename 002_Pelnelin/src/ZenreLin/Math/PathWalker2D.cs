using UnityEngine;

namespace ZenreLin.Math
{
    /// <summary>
    /// To get a point that moves along a path.
    /// </summary>
    public struct PathWalker2D
    {
        /// <summary>
        /// The default value starts at index 0, distance 0 and the 2D origin.
        /// </summary>
        public int currentIdx;
        public float currentDistanceToIdx;
        public Vector2 currentPosition;
    }
}
