/*
 * Returns a copy of a color with only its alpha replaced.
 */
using UnityEngine;

namespace ZenreLin
{
    public static class ColorExtensions
    {
        public static Color DalChangeAlpha(this Color c,float newAlpha)
        {
            return new Color(c.r, c.g, c.b, newAlpha);
        }
    }
}
