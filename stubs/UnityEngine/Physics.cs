// Stand-in for the Unity engine's physics: box, sphere and capsule colliders (3D) and box and circle
// colliders (2D), tested as bounds; overlap queries and raycasts with layer masks; each simulation step
// sends OnTriggerEnter/Exit and OnCollisionEnter/Exit (and the 2D messages) for overlaps that begin or end.
// Rigidbodies integrate their velocity; there is no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse, VelocityChange, Acceleration }
    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112, FreezeAll = 126 }
    public enum CollisionDetectionMode { Discrete, Continuous }
    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        public Vector3 center;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal virtual Vector3 LocalSize => Vector3.one;
        public Bounds bounds
        {
            get
            {
                var t = transform; var s = t.lossyScale;
                var size = Vector3.Scale(LocalSize, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
                var r = t.rotation;
                var ext = size * 0.5f;
                // World axis-aligned extents of the rotated box.
                var ax = r * new Vector3(ext.x, 0, 0); var ay = r * new Vector3(0, ext.y, 0); var az = r * new Vector3(0, 0, ext.z);
                var we = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
                return new Bounds(t.TransformPoint(center), we * 2f);
            }
        }
        internal bool Live => enabled && gameObject.activeInHierarchy && !destroyed;
        public Vector3 ClosestPoint(Vector3 p) => bounds.ClosestPoint(p);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalSize => size;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 LocalSize => Vector3.one * radius * 2f;
        internal float WorldRadius { get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2f;
        public int direction = 1;
        internal override Vector3 LocalSize
        {
            get { var v = Vector3.one * radius * 2f; v[direction] = Math.Max(height, radius * 2f); return v; }
        }
    }

    /// <summary>
    /// This stub never reads sharedMesh. A MeshCollider's bounds come from the base Collider's unit
    /// box, whereas Unity takes its shape from the mesh.
    /// </summary>
    public class MeshCollider : Collider { public bool convex; public Mesh sharedMesh; }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f, drag, angularDrag = 0.05f;
        public bool useGravity = true, isKinematic, detectCollisions = true;
        public RigidbodyConstraints constraints;
        public CollisionDetectionMode collisionDetectionMode;
        public RigidbodyInterpolation interpolation;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        /// <summary>
        /// Unity's MovePosition and MoveRotation take effect during the next physics step. This
        /// stub sets the transform at once.
        /// </summary>
        public void MovePosition(Vector3 p) => transform.position = p;
        public void MoveRotation(Quaternion r) => transform.rotation = r;
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
        /// <summary>
        /// The position argument is ignored, so no torque arises. Unity adds the torque that force
        /// gives about the centre of mass.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) => AddForce(force, mode);
        /// <summary>
        /// Unity scales torque by the inertia tensor and honours the mode. This stub divides by
        /// mass and ignores the mode. Simulate never applies angularVelocity, so bodies never turn.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { if (!isKinematic) angularVelocity += torque / mass; }
        public bool IsSleeping() => velocity.sqrMagnitude < 1e-6f;
        public void Sleep() { velocity = angularVelocity = Vector3.zero; }
        public void WakeUp() { }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
    }

    public struct ContactPoint { public Vector3 point, normal; public Collider thisCollider, otherCollider; }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts = new ContactPoint[0];
        public Vector3 relativeVelocity;
        public GameObject gameObject => collider?.gameObject;
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
        public int contactCount => contacts.Length;
        public ContactPoint GetContact(int i) => contacts[i];
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;
        public static bool autoSimulation = true;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Reset() { contacts.Clear(); autoSimulation = true; }

        static IEnumerable<Collider> Colliders(int mask, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) =>
            EngineHost.AllGameObjects.Where(g => g.activeInHierarchy && (mask & (1 << g.layer)) != 0)
                .SelectMany(g => g.GetComponents<Collider>()).Where(c => c.Live && !(q == QueryTriggerInteraction.Ignore && c.isTrigger));

        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa && b is SphereCollider sb)
            {
                var r = sa.WorldRadius + sb.WorldRadius;
                return (sa.bounds.center - sb.bounds.center).sqrMagnitude <= r * r;
            }
            if (a is SphereCollider s1) return SphereHits(s1.bounds.center, s1.WorldRadius, b);
            if (b is SphereCollider s2) return SphereHits(s2.bounds.center, s2.WorldRadius, a);
            return a.bounds.Intersects(b.bounds);
        }

        static bool SphereHits(Vector3 c, float r, Collider col)
        {
            if (col is SphereCollider s) { var rr = r + s.WorldRadius; return (s.bounds.center - c).sqrMagnitude <= rr * rr; }
            return (col.bounds.ClosestPoint(c) - c).sqrMagnitude <= r * r;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) =>
            Colliders(layerMask, q).Where(c => SphereHits(position, radius, c)).ToArray();

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) =>
            Fill(OverlapSphere(position, radius, layerMask, q), results);

        /// <summary>
        /// Colliders are tested against the world axis-aligned box around the rotated probe. Unity
        /// tests the oriented box itself, so this stub can report colliders near the corners that
        /// Unity would not.
        /// </summary>
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var probe = new Bounds(center, Vector3.zero);
            foreach (var sx in new[] { -1f, 1f }) foreach (var sy in new[] { -1f, 1f }) foreach (var sz in new[] { -1f, 1f })
                probe.Encapsulate(center + orientation * Vector3.Scale(halfExtents, new Vector3(sx, sy, sz)));
            return Colliders(layerMask, q).Where(c => c.bounds.Intersects(probe)).ToArray();
        }

        public static int OverlapBoxNonAlloc(Vector3 center, Vector3 halfExtents, Collider[] results, Quaternion orientation, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) =>
            Fill(OverlapBox(center, halfExtents, orientation, layerMask, q), results);

        public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) =>
            OverlapSphere(position, radius, layerMask, q).Length > 0;

        static int Fill(Collider[] found, Collider[] results)
        {
            var n = Math.Min(found.Length, results.Length);
            Array.Copy(found, results, n);
            return n;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            hit = default;
            var ray = new Ray(origin, direction);
            var best = float.PositiveInfinity;
            foreach (var c in Colliders(layerMask, q))
            {
                if (!c.bounds.IntersectRay(ray, out var d) || d > maxDistance || d >= best) continue;
                best = d;
                // Unity's hit normal is the surface normal of the collider. This stub always
                // reports the reverse of the ray direction.
                hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = -ray.direction };
            }
            return hit.collider != null;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(origin, direction, out _, maxDistance, layerMask);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask);

        /// <summary>One step: bodies move by their velocity, then contact messages go out for overlaps that began or ended.</summary>
        public static void Simulate(float step)
        {
            foreach (var rb in Object.FindObjectsOfType<Rigidbody>())
            {
                if (rb.isKinematic) continue;
                if (rb.useGravity) rb.velocity += gravity * step;
                if (rb.velocity != Vector3.zero) rb.transform.position += rb.velocity * step;
            }
            var all = Colliders(AllLayers).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    var a = all[i]; var b = all[j];
                    if (a.gameObject == b.gameObject || a.transform.root == b.transform.root && a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
                    // Unity sends collision messages only when a non-kinematic Rigidbody is
                    // involved, and trigger messages only when a Rigidbody is involved. This stub
                    // notifies every overlapping pair, including two colliders with no Rigidbody
                    // at all.
                    if (!Overlap(a, b)) continue;
                    var key = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                    now.Add(key);
                    if (!contacts.Contains(key)) Notify(key.Item1, key.Item2, true);
                }
            foreach (var gone in contacts.Where(k => !now.Contains(k)).ToArray()) Notify(gone.Item1, gone.Item2, false);
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Notify(Collider a, Collider b, bool enter)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            Send(a, b, trigger, enter);
            Send(b, a, trigger, enter);
        }

        static void Send(Collider self, Collider other, bool trigger, bool enter)
        {
            if (self.destroyed || self.gameObject == null) return;
            object arg = other;
            var msg = trigger ? (enter ? "OnTriggerEnter" : "OnTriggerExit") : (enter ? "OnCollisionEnter" : "OnCollisionExit");
            // Unity's Collision also carries relativeVelocity and contact normals. Here
            // relativeVelocity stays zero and the single contact has no normal.
            if (!trigger) arg = new Collision { collider = other, contacts = new[] { new ContactPoint { point = other.ClosestPoint(self.bounds.center), thisCollider = self, otherCollider = other } } };
            var targets = self.GetComponents<MonoBehaviour>().ToList();
            var rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) targets.AddRange(rb.GetComponents<MonoBehaviour>());
            // Unity also delivers these messages to disabled MonoBehaviours. This stub skips any
            // script that is not active and enabled.
            foreach (var mb in targets) if (mb.isActiveAndEnabled) EngineHost.Send(mb, msg, arg);
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        public Vector2 offset;
        internal virtual Vector2 LocalSize => Vector2.one;
        public Bounds bounds
        {
            get { var s = transform.lossyScale; var size = new Vector2(LocalSize.x * Math.Abs(s.x), LocalSize.y * Math.Abs(s.y)); return new Bounds(transform.TransformPoint(offset), new Vector3(size.x, size.y, 0f)); }
        }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
    }
    public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; internal override Vector2 LocalSize => size; }
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; internal override Vector2 LocalSize => Vector2.one * radius * 2f; }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f, mass = 1f, angularVelocity;
        public bool isKinematic, simulated = true;
        public RigidbodyType2D bodyType;
        public Vector2 position { get => transform.position; set => transform.position = value; }
        public float rotation { get => transform.eulerAngles.z; set => transform.rotation = Quaternion.Euler(0, 0, value); }
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider?.gameObject;
        public Transform transform => collider?.transform;
        public Rigidbody2D rigidbody => collider?.attachedRigidbody;
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Sends OnTriggerEnter2D/Exit2D (and the collision pair) for 2D overlaps that began or ended.</summary>
        public static bool Simulate(float step)
        {
            // Unity's 2D simulation moves Rigidbody2D bodies, applies layer collision rules and
            // tests circles as circles. This stub only compares the axis-aligned boxes of enabled
            // colliders, ignores layers and never moves any body.
            var all = EngineHost.AllGameObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Bounds a = all[i].bounds, b = all[j].bounds;
                    if (all[i].gameObject == all[j].gameObject || a.min.x > b.max.x || b.min.x > a.max.x || a.min.y > b.max.y || b.min.y > a.max.y) continue;
                    var key = (all[i], all[j]);
                    now.Add(key);
                    if (!contacts.Contains(key)) Notify(key, true);
                }
            foreach (var gone in contacts.Where(k => !now.Contains(k)).ToArray()) Notify(gone, false);
            contacts.Clear();
            contacts.UnionWith(now);
            return true;
        }

        static void Notify((Collider2D a, Collider2D b) p, bool enter)
        {
            bool trigger = p.a.isTrigger || p.b.isTrigger;
            foreach (var (self, other) in new[] { (p.a, p.b), (p.b, p.a) })
            {
                var msg = trigger ? (enter ? "OnTriggerEnter2D" : "OnTriggerExit2D") : (enter ? "OnCollisionEnter2D" : "OnCollisionExit2D");
                object arg = trigger ? (object)other : new Collision2D { collider = other };
                // As in 3D, Unity also sends these messages to disabled scripts and to the
                // attached Rigidbody2D's object. This stub reaches only active, enabled scripts on
                // the collider's own object.
                foreach (var mb in self.GetComponents<MonoBehaviour>()) if (mb.isActiveAndEnabled) EngineHost.Send(mb, msg, arg);
            }
        }
    }
}
