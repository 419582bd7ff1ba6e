/*
 * Integer 2D vector with value equality, arithmetic and conversion to Unity's Vector2. Scaling by
 * a float, dividing and Lerp compute in floating point and cast back, which truncates toward zero.
 */
using System;
using UnityEngine;

namespace ZenreLin
{
    namespace DataStructures
    {
        [Serializable]
        public struct Vector2i : IEquatable<Vector2i>
        {
            public static Vector2i Left = new Vector2i(-1, 0);
            public static Vector2i Right = new Vector2i(1, 0);
            /// <summary>
            /// Up is positive y, as in Unity's Vector2.up.
            /// </summary>
            public static Vector2i Up = new Vector2i(0, 1);
            public static Vector2i Down = new Vector2i(0, -1);
            public static Vector2i Zero = new Vector2i(0, 0);

            public int x;
            public int y;

            public Vector2i(int x, int y)
            {
                this.x = x;
                this.y = y;
            }

            public float Magnitude()
            {
                // x*x + y*y is summed as int before the square root; for (3,4) it is 25, giving 5.
                return (float) System.Math.Sqrt(x * x + y * y);
            }

            public Vector2 ToVector2()
            {
                return new Vector2(x, y);
            }

            public bool Equals(Vector2i other)
            {
                return x == other.x && y == other.y;
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj))
                    return false;
                // Boxed Vector2i values compare by components; any other type gives false.
                return obj is Vector2i && Equals((Vector2i) obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // unchecked lets the multiply wrap instead of throwing in a checked context;
                    // for example, (1,2) hashes to 397 ^ 2 = 399.
                    return (x * 397) ^ y;
                }
            }

            public static bool operator ==(Vector2i index1, Vector2i index2)
            {
                return index1.Equals(index2);
            }

            public static bool operator !=(Vector2i index1, Vector2i index2)
            {
                return !(index1 == index2);
            }

            public static Vector2i operator +(Vector2i index1, Vector2i index2)
            {
                return new Vector2i(index1.x + index2.x, index1.y + index2.y);
            }

            public static Vector2i operator -(Vector2i index1, Vector2i index2)
            {
                return new Vector2i(index1.x - index2.x, index1.y - index2.y);
            }


            public static Vector2i operator *(Vector2i vector2I, int scale)
            {
                return new Vector2i(vector2I.x * scale, vector2I.y * scale);
            }

            public static Vector2i operator *(Vector2i vector2I, float scale)
            {
                // The cast truncates toward zero: (3,-3) * 0.5f gives (1,-1), because 1.5 and -1.5
                // both lose their fraction.
                return new Vector2i((int) (vector2I.x * scale), (int) (vector2I.y * scale));
            }

            public static Vector2i operator /(Vector2i vector2I, float scale)
            {
                // Division truncates the same way: (5,-5) / 2f gives (2,-2).
                return new Vector2i((int) (vector2I.x / scale), (int) (vector2I.y / scale));
            }

            /// <summary>
            /// Lets an int scale be written on the left, with the same result as vector * scale.
            /// </summary>
            public static Vector2i operator *(int scale, Vector2i vector2I)
            {
                return new Vector2i(vector2I.x * scale, vector2I.y * scale);
            }

            public override string ToString()
            {
                return $"({x},{y})";
            }

            public static Vector2i Lerp(Vector2i v1, Vector2i v2, float t)
            {
                Vector2 ret = Vector2.Lerp(new Vector2(v1.x, v1.y), new Vector2(v2.x, v2.y), t);
                // The interpolated point is truncated, so Lerp((0,0),(3,0),0.5f) gives (1,0)
                // because 1.5 becomes 1.
                return new Vector2i((int) ret.x, (int) ret.y);
            }
        }
    }
}
