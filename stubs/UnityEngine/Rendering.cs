// Stand-in for the Unity engine's rendering, animation and immediate-mode GUI types. Nothing is drawn:
// meshes, materials, renderers, cameras (with a perspective projection for the screen/world conversions),
// particle systems and animators keep the state the game sets, and draw calls are counted.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Types here mostly hold the values the game sets. Mesh and Texture2D copy arrays in and out.
    /// Camera projections and frustum planes are worked out from Screen size and the transform. GUI
    /// answers from presses queued by the host, and Animator and Animation measure play time
    /// against Time.time.
    /// </summary>
    public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }

    public sealed class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];
        readonly Dictionary<int, int[]> indices = new Dictionary<int, int[]>();
        public Vector3[] normals = new Vector3[0];
        public Vector4[] tangents = new Vector4[0];
        public Vector2[] uv = new Vector2[0];
        public Color[] colors = new Color[0];
        public int subMeshCount = 1;
        public Rendering.IndexFormat indexFormat;
        public Bounds bounds;
        public Vector3[] vertices { get => (Vector3[])verts.Clone(); set { verts = (Vector3[])value.Clone(); RecalculateBounds(); } }
        public int vertexCount => verts.Length;
        public int[] triangles { get => GetIndices(0); set => SetIndices(value, MeshTopology.Triangles, 0); }
        public void SetVertices(Vector3[] v) => vertices = v;
        public void SetVertices(List<Vector3> v) => vertices = v.ToArray();
        public void SetNormals(Vector3[] n) => normals = (Vector3[])n.Clone();
        public void SetTangents(Vector4[] t) => tangents = (Vector4[])t.Clone();
        /// <summary>
        /// Only channel 0 is kept; Unity stores the other UV channels, which this stub drops.
        /// </summary>
        public void SetUVs(int channel, Vector2[] u) { if (channel == 0) uv = (Vector2[])u.Clone(); }
        public void SetColors(Color[] c) => colors = c == null ? new Color[0] : (Color[])c.Clone();
        public void SetTriangles(int[] t, int submesh) => SetIndices(t, MeshTopology.Triangles, submesh);
        /// <summary>
        /// Unlike Unity, which reports an error when the submesh index is not below subMeshCount,
        /// this stub accepts any index and raises subMeshCount to cover it. Topology is ignored.
        /// </summary>
        public void SetIndices(int[] idx, MeshTopology topology, int submesh)
        {
            indices[submesh] = (int[])idx.Clone();
            subMeshCount = Math.Max(subMeshCount, submesh + 1);
        }
        public int[] GetIndices(int submesh) => indices.TryGetValue(submesh, out var i) ? (int[])i.Clone() : new int[0];
        public void Clear() { verts = new Vector3[0]; indices.Clear(); normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; tangents = new Vector4[0]; }
        public void RecalculateBounds()
        {
            if (verts.Length == 0) { bounds = default; return; }
            var b = new Bounds(verts[0], Vector3.zero);
            foreach (var v in verts) b.Encapsulate(v);
            bounds = b;
        }
        public void RecalculateNormals()
        {
            var n = new Vector3[verts.Length];
            var t = GetIndices(0);
            for (int i = 0; i + 2 < t.Length; i += 3)
            {
                var f = Vector3.Cross(verts[t[i + 1]] - verts[t[i]], verts[t[i + 2]] - verts[t[i]]);
                n[t[i]] += f; n[t[i + 1]] += f; n[t[i + 2]] += f;
            }
            normals = n.Select(v => v.normalized).ToArray();
        }
        public void MarkDynamic() { }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        public static int PropertyToID(string name) { if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1; return id; }
        /// <summary>
        /// Unlike Unity, which gives null for a shader name it cannot find, this stub always
        /// returns a new Shader.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<int, object> props = new Dictionary<int, object>();
        public Shader shader;
        Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; foreach (var p in source.props) props[p.Key] = p.Value; }
        public Color color = Color.white;
        public Texture mainTexture;
        public int renderQueue = 2000;
        public int passCount => 1;
        public bool SetPass(int pass) => pass == 0;
        public void SetColor(string n, Color c) => SetColor(Shader.PropertyToID(n), c);
        public void SetColor(int id, Color c) => props[id] = c;
        public Color GetColor(string n) => GetColor(Shader.PropertyToID(n));
        public Color GetColor(int id) => props.TryGetValue(id, out var v) ? (Color)v : Color.white;
        public void SetFloat(string n, float f) => SetFloat(Shader.PropertyToID(n), f);
        public void SetFloat(int id, float f) => props[id] = f;
        public float GetFloat(string n) => GetFloat(Shader.PropertyToID(n));
        public float GetFloat(int id) => props.TryGetValue(id, out var v) ? (float)v : 0f;
        public void SetVector(int id, Vector4 v) => props[id] = v;
        public void SetTexture(int id, Texture t) => props[id] = t;
        public bool HasProperty(int id) => props.ContainsKey(id);
    }

    public class MaterialPropertyBlock
    {
        readonly Dictionary<int, object> props = new Dictionary<int, object>();
        public void SetColor(int id, Color c) => props[id] = c;
        public void SetFloat(int id, float f) => props[id] = f;
        public void Clear() => props.Clear();
    }

    public class Texture : Object
    {
        public int width, height;
        public FilterMode filterMode;
        public TextureWrapMode wrapMode;
    }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public void SetPixel(int x, int y, Color c) => pixels[y * width + x] = c;
        /// <summary>
        /// Out-of-range coordinates are always clamped, while Unity clamps or repeats them
        /// according to wrapMode.
        /// </summary>
        public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        public void SetPixels(Color[] c) => pixels = (Color[])c.Clone();
        public Color[] GetPixels() => (Color[])pixels.Clone();
        /// <summary>The active render texture has no pixels in the stand-in, so the read area comes back clear.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            for (int y = 0; y < (int)source.height && destY + y < height; y++)
                for (int x = 0; x < (int)source.width && destX + x < width; x++) pixels[(destY + y) * width + destX + x] = Color.clear;
        }
        public void Apply() { }
        /// <summary>
        /// Unity returns the encoded image; this stub always returns an empty array.
        /// </summary>
        public byte[] EncodeToPNG() => new byte[0];
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public void Release() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        public int sortingOrder;
        public Material sharedMaterial { get => sharedMaterials.FirstOrDefault(); set => sharedMaterials = new[] { value }; }
        public Material material
        {
            get { if (sharedMaterials.Length > 0 && sharedMaterials[0] != null) sharedMaterials[0] = new Material(sharedMaterials[0]); return sharedMaterial; }
            set => sharedMaterial = value;
        }
        public Material[] materials { get => sharedMaterials; set => sharedMaterials = value; }
        /// <summary>
        /// Unity gives the world-space box around the rendered geometry; this stub builds it from
        /// the transform's position and lossy scale only.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        /// <summary>
        /// Unity reports whether any camera sees the renderer; this stub only checks enabled and
        /// active state.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        /// <summary>
        /// Property blocks have no effect here. Unity applies the block on set and fills it on get,
        /// but both methods here are empty.
        /// </summary>
        public void SetPropertyBlock(MaterialPropertyBlock block) { }
        public void GetPropertyBlock(MaterialPropertyBlock block) { }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
    public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; public bool flipX, flipY; }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public float startWidth = 1f, endWidth = 1f, widthMultiplier = 1f;
        public Color startColor = Color.white, endColor = Color.white;
        public bool useWorldSpace = true, loop;
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public void SetPosition(int i, Vector3 p) => points[i] = p;
        public Vector3 GetPosition(int i) => points[i];
        public void SetPositions(Vector3[] p) { positionCount = p.Length; Array.Copy(p, points, p.Length); }
        public int GetPositions(Vector3[] p) { Array.Copy(points, p, Math.Min(p.Length, points.Length)); return points.Length; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; } set => sharedMesh = value; }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    /// <summary>A perspective (or orthographic) camera over Screen's size; projections are computed, nothing is rendered.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f, depth;
        public bool orthographic;
        public Color backgroundColor;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public int cullingMask = -1;
        public RenderTexture targetTexture;
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
        public float aspect => Screen.width / (float)Screen.height;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public Matrix4x4 cameraToWorldMatrix => transform.localToWorldMatrix;
        public Matrix4x4 worldToCameraMatrix => transform.worldToLocalMatrix;

        float HalfHeightAt(float depth) => orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            var hh = HalfHeightAt(local.z); var hw = hh * aspect;
            if (hh == 0f) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(0.5f + local.x / (2f * hw), 0.5f + local.y / (2f * hh), local.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var hh = HalfHeightAt(v.z); var hw = hh * aspect;
            var local = new Vector3((v.x - 0.5f) * 2f * hw, (v.y - 0.5f) * 2f * hh, v.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToScreenPoint(Vector3 p) { var v = WorldToViewportPoint(p); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
        public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        public Ray ScreenPointToRay(Vector3 s)
        {
            var far = ScreenToWorldPoint(new Vector3(s.x, s.y, 1f));
            return orthographic ? new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0f)), transform.forward) : new Ray(transform.position, far - transform.position);
        }
        public Ray ViewportPointToRay(Vector3 v) => ScreenPointToRay(ViewportToScreenPoint(v));
    }

    public static class GeometryUtility
    {
        /// <summary>The six frustum planes (left, right, bottom, top, near, far), normals pointing inward.</summary>
        public static void CalculateFrustumPlanes(Camera cam, Plane[] planes)
        {
            var t = cam.transform; var p = t.position; var f = t.forward; var r = t.right; var u = t.up;
            float n = cam.nearClipPlane, fa = cam.farClipPlane;
            Vector3 C(float x, float y, float d) => cam.ViewportToWorldPoint(new Vector3(x, y, d));
            Vector3 bl = C(0, 0, fa), br = C(1, 0, fa), tl = C(0, 1, fa), tr = C(1, 1, fa), origin = p;
            planes[0] = cam.orthographic ? new Plane(r, C(0, 0.5f, n)) : new Plane(origin, tl, bl);
            planes[1] = cam.orthographic ? new Plane(-r, C(1, 0.5f, n)) : new Plane(origin, br, tr);
            planes[2] = cam.orthographic ? new Plane(u, C(0.5f, 0, n)) : new Plane(origin, bl, br);
            planes[3] = cam.orthographic ? new Plane(-u, C(0.5f, 1, n)) : new Plane(origin, tr, tl);
            planes[4] = new Plane(f, p + f * n);
            planes[5] = new Plane(-f, p + f * fa);
        }
        public static Plane[] CalculateFrustumPlanes(Camera cam) { var p = new Plane[6]; CalculateFrustumPlanes(cam, p); return p; }
        public static bool TestPlanesAABB(Plane[] planes, Bounds b)
        {
            foreach (var pl in planes)
            {
                var pos = new Vector3(pl.normal.x >= 0 ? b.max.x : b.min.x, pl.normal.y >= 0 ? b.max.y : b.min.y, pl.normal.z >= 0 ? b.max.z : b.min.z);
                if (pl.GetDistanceToPoint(pos) < 0f) return false;
            }
            return true;
        }
    }

    /// <summary>Counts the draw calls made in the stand-in; nothing reaches a screen.</summary>
    public static class Graphics
    {
        public static int drawCalls;
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) => drawCalls++;
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer, Camera camera, int submeshIndex) => drawCalls++;
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) => drawCalls++;
        public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix) => drawCalls++;
    }

    public static class Gizmos
    {
        public static Color color;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawWireSphere(Vector3 c, float r) { }
        public static void DrawSphere(Vector3 c, float r) { }
        public static void DrawWireCube(Vector3 c, Vector3 s) { }
        public static void DrawCube(Vector3 c, Vector3 s) { }
        public static void DrawMesh(Mesh m) { }
        public static void DrawRay(Vector3 from, Vector3 dir) { }
    }

    public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, KeyDown = 4, Repaint = 7, Layout = 8 }
    public class Event
    {
        public static Event current { get; set; } = new Event();
        public EventType type = EventType.Repaint;
        public Vector2 mousePosition;
    }

    /// <summary>Immediate-mode GUI: the host presses a button by its text with GUI.Press before the OnGUI call; labels are recorded.</summary>
    public static class GUI
    {
        static readonly HashSet<string> pressed = new HashSet<string>();
        public static readonly List<string> labels = new List<string>();
        public static Color color = Color.white, backgroundColor = Color.white;
        public static bool enabled = true;
        public static void Press(string text) => pressed.Add(text);
        public static bool Button(Rect r, string text) => pressed.Remove(text);
        public static void Label(Rect r, string text) => labels.Add(text);
        public static string TextField(Rect r, string text) => text;
        static string typed;
        /// <summary>Host side: the text typed into the next password field.</summary>
        public static void Type(string text) => typed = text;
        public static string PasswordField(Rect r, string password, char mask) { var text = typed ?? password; typed = null; return text; }
        public static bool Toggle(Rect r, bool value, string text) => pressed.Remove(text) ? !value : value;
        public static float HorizontalSlider(Rect r, float value, float min, float max) => value;
        public static int Toolbar(Rect r, int selected, string[] texts) { for (int i = 0; i < texts.Length; i++) if (pressed.Remove(texts[i])) return i; return selected; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public int particleCount { get; private set; }
        internal bool emissionEnabled = true;
        internal Color startColor = Color.white;
        public EmissionModule emission => new EmissionModule(this);
        public MainModule main => new MainModule(this);
        public void Play() => Play(true);
        public void Play(bool withChildren) { isPlaying = true; if (withChildren) foreach (var c in GetComponentsInChildren<ParticleSystem>()) if (c != this) c.isPlaying = true; }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { isPlaying = false; if (withChildren) foreach (var c in GetComponentsInChildren<ParticleSystem>()) if (c != this) c.isPlaying = false; }
        public void Clear() => particleCount = 0;
        public void Emit(int count) => particleCount += count;

        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get => ps.emissionEnabled; set => ps.emissionEnabled = value; }
        }
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxGradient startColor { get => ps.startColor; set => ps.startColor = value.color; }
        }
        public struct MinMaxGradient
        {
            public Color color;
            public static implicit operator MinMaxGradient(Color c) => new MinMaxGradient { color = c };
        }
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash, shortNameHash;
        public float normalizedTime, length;
        public bool IsName(string name) => Animator.StringToHash(name) == shortNameHash;
    }

    /// <summary>Keeps the parameters set and the state played; normalizedTime advances with Update over a one-second clip.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        public readonly HashSet<int> triggers = new HashSet<int>();
        int state;
        float stateStart;
        public float speed = 1f;
        public bool applyRootMotion;
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>
        /// Unity computes these hashes with its own algorithm, so the values here differ from real
        /// animator hashes.
        /// </summary>
        public static int StringToHash(string name) { unchecked { int h = 23; foreach (var ch in name) h = h * 31 + ch; return h; } }
        public void SetBool(string n, bool v) => SetBool(StringToHash(n), v);
        public void SetBool(int id, bool v) => parameters[id] = v;
        public bool GetBool(string n) => GetBool(StringToHash(n));
        public bool GetBool(int id) => parameters.TryGetValue(id, out var v) && (bool)v;
        public void SetFloat(string n, float v) => SetFloat(StringToHash(n), v);
        public void SetFloat(int id, float v) => parameters[id] = v;
        /// <summary>
        /// Unity damps the change over dampTime; this stub sets the value at once.
        /// </summary>
        public void SetFloat(int id, float v, float dampTime, float deltaTime) => parameters[id] = v;
        public float GetFloat(string n) => GetFloat(StringToHash(n));
        public float GetFloat(int id) => parameters.TryGetValue(id, out var v) ? (float)v : 0f;
        public void SetInteger(string n, int v) => parameters[StringToHash(n)] = v;
        public void SetInteger(int id, int v) => parameters[id] = v;
        public int GetInteger(int id) => parameters.TryGetValue(id, out var v) ? (int)v : 0;
        public void SetTrigger(string n) => triggers.Add(StringToHash(n));
        public void SetTrigger(int id) => triggers.Add(id);
        public void ResetTrigger(int id) => triggers.Remove(id);
        public void Play(string stateName) => Play(StringToHash(stateName), -1, 0f);
        public void Play(int stateHash) => Play(stateHash, -1, 0f);
        public void Play(int stateHash, int layer, float normalizedTime) { state = stateHash; stateStart = Time.time - normalizedTime; }
        /// <summary>
        /// Unity blends over the given duration; this stub ignores it and jumps straight to the
        /// state.
        /// </summary>
        public void CrossFade(string stateName, float duration) => Play(stateName);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) =>
            new AnimatorStateInfo { fullPathHash = state, shortNameHash = state, normalizedTime = (Time.time - stateStart) * speed, length = 1f };
        public int playedState => state;
    }
    public class RuntimeAnimatorController : Object { }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public bool legacy;
        public WrapMode wrapMode;
        public Bounds localBounds;
        public float length = 1f;
        public readonly Dictionary<string, AnimationCurve> curves = new Dictionary<string, AnimationCurve>();
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            curves[relativePath + "/" + type.Name + "." + propertyName] = curve;
            if (curve.length > 0) length = Math.Max(length == 1f && curves.Count == 1 ? 0f : length, curve[curve.length - 1].time);
        }
        /// <summary>
        /// Unity poses the object from the clip at the given time; this stub leaves it unchanged.
        /// </summary>
        public void SampleAnimation(GameObject go, float time) { }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        public AnimationClip clip;
        float startedAt = float.NegativeInfinity;
        public bool isPlaying => clip != null && Time.time - startedAt < clip.length;
        public void AddClip(AnimationClip c, string n) { clips[n] = c; if (clip == null) clip = c; }
        public bool Play() { if (clip == null) return false; startedAt = Time.time; return true; }
        public bool Play(string n) { if (!clips.TryGetValue(n, out var c)) return false; clip = c; return Play(); }
        public void Stop() => startedAt = float.NegativeInfinity;
    }

    public class Canvas : Behaviour
    {
        public int sortingLayerID, sortingOrder;
        public float scaleFactor = 1f;
        public Camera worldCamera;
        public RenderMode renderMode;
    }
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute, loop, isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        /// <summary>
        /// Unity plays the clip once over the current sound; this stub neither plays it nor changes
        /// isPlaying.
        /// </summary>
        public void PlayOneShot(AudioClip c) { }
    }
    public class AudioClip : Object { }
}

namespace UnityEngine.Rendering
{
    public enum IndexFormat { UInt16, UInt32 }
}
