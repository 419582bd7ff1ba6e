using UnityEngine;

namespace Pelnelin.ZenreLin.Math;

public static class PlaneMath
{
    /// <summary>
    /// The angle is in degrees
    /// </summary>
    public static float AngleBetweenPlanes(Plane p1, Plane p2)
    {
        var n1 = p1.normal.normalized;
        var n2 = p2.normal.normalized;

        float dotProduct = Vector3.Dot(n1, n2);
        // Both normals are already unit length, so this divisor is 1 except for a zero normal.
        float cosAngle = dotProduct / (n1.magnitude * n2.magnitude);
        
        // Floating-point error can push the dot product slightly past ±1, where Acos would return
        // NaN, so it is clamped.
        return Mathf.Rad2Deg * Mathf.Acos(Mathf.Clamp(cosAngle, -1f, 1f));
    }
}
