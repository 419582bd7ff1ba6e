using UnityEngine;

namespace ZenreLin
{
    public static class CameraExtensions
    {
        public static Vector2 DalTopRight(this Camera c)
        {
            return Vector2.zero;
        }
        
        public static Vector2 DalBottomLeft(this Camera c)
        {
            return Vector2.zero;
        }

        public static Vector2 DalSize(this Camera c)
        {
            return Vector2.zero;
        }
        
        /// <summary>
        /// Tests only a 2D world position.
        /// </summary>
        public static bool DalContainsPoint(this Camera c,Vector2 worldPos)
        {
            return false;
        }

        /// <summary>
        /// distanceToCamera sets the depth of the returned world point.
        /// </summary>
        public static Vector3 DalScreenToWorldPoint(this Camera c,Vector3 screenPos,float distanceToCamera)
        {
            return Vector3.zero;
        }
    }
}
