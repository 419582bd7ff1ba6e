/*
 * Extension methods that give a camera's visible area in world space from its viewport corners,
 * taken at the near clip plane and reduced to x and y.
 */
using UnityEngine;

namespace ZenreLin
{
    public static class CameraExtensions
    {
        /// <summary>
        /// The world position of the view's top right corner, for a 2D (orthographic) camera.
        /// </summary>
        public static Vector2 DalTopRight(this Camera c)
        {
            return c.ViewportToWorldPoint(new Vector3(1f, 1f, c.nearClipPlane));
        }
        
        /// <summary>
        /// Viewport (0, 0) is the bottom left corner; the Vector2 conversion drops the world
        /// point's z.
        /// </summary>
        public static Vector2 DalBottomLeft(this Camera c)
        {
            return c.ViewportToWorldPoint(new Vector3(0f, 0f, c.nearClipPlane));
        }

        public static Vector2 DalSize(this Camera c)
        {
            return c.DalTopRight() - c.DalBottomLeft();
        }
        
        /// <summary>
        /// Bounds are inclusive, so a point exactly on an edge counts as inside.
        /// </summary>
        public static bool DalContainsPoint(this Camera c,Vector2 worldPos)
        {
            Vector2 bottomLeft = c.DalBottomLeft(), topRight = c.DalTopRight();
            return worldPos.x >= bottomLeft.x && worldPos.x <= topRight.x && worldPos.y >= bottomLeft.y && worldPos.y <= topRight.y;
        }

        /// <summary>
        /// Only x and y of screenPos are used; its z is replaced by the distance from the camera.
        /// </summary>
        public static Vector3 DalScreenToWorldPoint(this Camera c,Vector3 screenPos,float distanceToCamera)
        {
            return c.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, distanceToCamera));
        }
    }
}
