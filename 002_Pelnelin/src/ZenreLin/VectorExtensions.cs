/*
 * Component-wise products and NaN or infinity checks on Vector2 and Vector3.
 */
using UnityEngine;

namespace ZenreLin
{
    public static class VectorExtensions
    {
        public static Vector3 DalElementWiseMultiply(this Vector3 vec, Vector3 other)
        {
            // Gives the same result as Vector3.Scale: (1,2,3) and (2,2,2) give (2,4,6).
            return new Vector3(vec.x * other.x, vec.y * other.y, vec.z * other.z);
        }

        public static Vector2 DalElementWiseMultiply(this Vector2 vec, Vector2 other)
        {
            return new Vector2(vec.x * other.x, vec.y * other.y);
        }

        public static bool DalIsNan(this Vector3 vec)
        {
            // Each float component is widened to double before the check, which keeps NaN and
            // infinity as they are.
            return double.IsNaN(vec.x) || double.IsNaN(vec.y) || double.IsNaN(vec.z);
        }

        public static bool DalIsNan(this Vector2 vec)
        {
            return double.IsNaN(vec.x) || double.IsNaN(vec.y);
        }

        public static bool DalIsInfinity(this Vector3 vec)
        {
            return double.IsInfinity(vec.x) || double.IsInfinity(vec.y) || double.IsInfinity(vec.z);
        }

        public static bool DalIsInfinity(this Vector2 vec)
        {
            return double.IsInfinity(vec.x) || double.IsInfinity(vec.y);
        }
    }
}
