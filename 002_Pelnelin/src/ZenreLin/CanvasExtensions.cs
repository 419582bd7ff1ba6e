/*
 * Reads a canvas's size delta; the cast throws if its transform isn't a RectTransform.
 */
using UnityEngine;

namespace ZenreLin
{
    public static class CanvasExtensions
    {
        public static Vector2 DalSizeDelta(this Canvas c)
        {
            return ((RectTransform)c.transform).sizeDelta;
        }
    }
}
