using UnityEngine;

namespace Pelnelin.ZenreLin.Math;

public static class TriangleMath
{
    /// <summary>
    /// Returns unnormalised weights built from edge lengths and dot products, so only their signs
    /// are read.
    /// </summary>
    public static Vector3 Barycentric(Vector3 p, Vector3 triangleA, Vector3 triangleB, Vector3 triangleC)
    {
        Vector3 a = triangleB - triangleA, b = triangleC - triangleA, c = p - triangleA;
        float aLen    = a.magnitude;
        float bLen    = b.magnitude;
        float ab = Vector3.Dot(a, b);
        float ac = Vector3.Dot(a, c);
        float bc = Vector3.Dot(b, c);
        float ab_ac = ab * ac;
        float ab_bc = ab * bc;
        float ba_bc = aLen * aLen * bc;
        float ca_cb = bLen * bLen * ac;
        // x, y and z weigh C, B and A; each is the true weight times |a|^2 |b|^2 - (a.b)^2, so
        // their signs tell inside from outside.
        float x = ba_bc - ab_ac;
        float y = ca_cb - ab_bc;
        float z = aLen * aLen * bLen * bLen - ab * ab - x - y;

        return new Vector3(x, y, z);
    }

    public static bool IsPointInsideTriangle1(Vector2 triangleA, Vector2 triangleB, Vector2 triangleC, Vector2 point)
    {
        Vector3 a = new(triangleA.x, triangleA.y, 0);
        Vector3 b = new(triangleB.x, triangleB.y, 0);
        Vector3 c = new(triangleC.x, triangleC.y, 0);
        Vector3 p = new(point.x, point.y, 0);
        var bary = Barycentric(p, a,b,c);
        // Strictly positive weights mean that points on an edge or vertex count as outside.
        return bary.x > 0 && bary.y > 0 && bary.z > 0;
    }

    public static bool IsPointInsideTriangle2(Vector2 triangleA, Vector2 triangleB, Vector2 triangleC, Vector2 point)
    {
        // Compute vectors        
        Vector2 v0 = triangleC - triangleA;
        Vector2 v1 = triangleB - triangleA;
        Vector2 v2 = point   - triangleA;

        // Compute dot products
        float dot00 = Vector2.Dot(v0, v0);
        float dot01 = Vector2.Dot(v0, v1);
        float dot02 = Vector2.Dot(v0, v2);
        float dot11 = Vector2.Dot(v1, v1);
        float dot12 = Vector2.Dot(v1, v2);

        // Compute barycentric coordinates
        float invDenom = 1 / (dot00 * dot11 - dot01 * dot01);
        float u = (dot11 * dot02 - dot01 * dot12) * invDenom;
        float v = (dot00 * dot12 - dot01 * dot02) * invDenom;

        // Check if point is in triangle
        return (u > 0) && (v > 0) && (u + v < 1);
    }

    public static Vector3 GetClosestPointOnTriangle(Vector3 triangleA, Vector3 triangleB, Vector3 triangleC, Vector3 point)
    {
        // The point's projection on the triangle's plane is the answer when it falls inside the
        // triangle (all three weights at least 0); otherwise the nearest point of the edges is.
        Vector3 projected = new Plane(triangleA, triangleB, triangleC).ClosestPointOnPlane(point);
        Vector3 bary = Barycentric(projected, triangleA, triangleB, triangleC);
        if (bary.x >= 0 && bary.y >= 0 && bary.z >= 0)
            return projected;
        Vector3 tOnL  = LineMath.GetClosestPointOnLineSegment(point, triangleA, triangleB);
        Vector3 bOnL  = LineMath.GetClosestPointOnLineSegment(point, triangleA, triangleC);
        Vector3 cOnL  = LineMath.GetClosestPointOnLineSegment(point, triangleB, triangleC);
        
        Vector3 points = tOnL;

        // Keeps whichever of the three edge candidates is nearest to the point.
        if ((point - bOnL).sqrMagnitude < (point - points).sqrMagnitude)
            points = bOnL;
        
        if ((point - cOnL).sqrMagnitude < (point - points).sqrMagnitude)
            points = cOnL;

        return points;
    }
}
