// Stand-in for the Unity engine's static services: Time, Input, Screen, Application, PlayerPrefs (kept in
// a file in the persistent folder), Resources (objects the host registers, or asset files in folders it
// names), JsonUtility (handed on to System.Text.Json), Debug, SceneManager and Assert.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        /// <summary>
        /// This advances only with the frames the host runs. In Unity it is real wall-clock time
        /// since startup, which keeps counting however frames are paced.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeSinceLevelLoad => time - SceneManager.loadTime;

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt; unscaledTime += dt;
            deltaTime = dt * timeScale; time += deltaTime;
        }
        internal static void Reset() { deltaTime = unscaledDeltaTime = time = unscaledTime = fixedTime = 0f; frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f; }
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, A = 97, D = 100, R = 114, S = 115, W = 119, Mouse0 = 323 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>One pointer (mouse or first finger) and keys, set by the host with SetPointer/SetKey.</summary>
    public static class Input
    {
        static Vector3 pointer, lastPointer;
        static bool pressed, wasPressed;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();

        public static void SetPointer(Vector2 position, bool down) { pointer = position; pressed = down; }
        public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }

        public static Vector3 mousePosition => pointer;
        /// <summary>
        /// Only button 0 is ever reported here, and any other button gives false. Unity also
        /// reports the right and middle mouse buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && pressed;
        public static bool GetMouseButtonDown(int button) => button == 0 && pressed && !wasPressed;
        public static bool GetMouseButtonUp(int button) => button == 0 && !pressed && wasPressed;
        /// <summary>
        /// Here the mouse pointer counts as one touch, and it stays for one frame after release so
        /// that the Ended phase is seen. In Unity the touch list holds only real touches.
        /// </summary>
        public static int touchCount => pressed || wasPressed ? 1 : 0;
        public static Touch GetTouch(int index) => new Touch
        {
            position = pointer, deltaPosition = pointer - lastPointer,
            phase = pressed && !wasPressed ? TouchPhase.Began : !pressed ? TouchPhase.Ended : pointer != lastPointer ? TouchPhase.Moved : TouchPhase.Stationary
        };
        public static Touch[] touches => touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) };
        public static bool anyKey => keys.Count > 0 || pressed;
        public static bool GetKey(KeyCode k) => keys.Contains(k);
        public static bool GetKeyDown(KeyCode k) => keys.Contains(k) && !keysBefore.Contains(k);
        public static bool GetKeyUp(KeyCode k) => !keys.Contains(k) && keysBefore.Contains(k);

        internal static void EndFrame() { wasPressed = pressed; lastPointer = pointer; keysBefore.Clear(); keysBefore.UnionWith(keys); }
        internal static void Reset() { pressed = wasPressed = false; pointer = lastPointer = Vector3.zero; keys.Clear(); keysBefore.Clear(); }
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public struct Resolution { public int width, height, refreshRate; }

    public static class Screen
    {
        /// <summary>
        /// These are fixed defaults that the host may overwrite. In Unity, width, height and dpi
        /// are read-only and come from the device's screen.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get; set; } = 400f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool fullScreen { get; set; } = true;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.AutoRotation;
        /// <summary>
        /// The refresh rate is always 60 here. Unity reports the display's actual rate.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; fullScreen = fullscreen; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
        French, German, Greek, Hebrew, Icelandic = 19, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish,
        Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
        ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18
    }

    public enum RuntimePlatform { Android = 11, IPhonePlayer = 8, LinuxPlayer = 13 }

    public static class Application
    {
        static string persistent;
        /// <summary>Defaults to a folder under the system temp folder; the host may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get { if (persistent == null) persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin"); return persistent; }
            set { persistent = value; Directory.CreateDirectory(value); PlayerPrefs.Reload(); }
        }
        public static string dataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-standin", "Assets");
        public static bool isPlaying => true;
        /// <summary>
        /// Here isPlaying, isEditor, isMobilePlatform and platform are fixed to match an Android
        /// player, whatever machine runs the code. Unity reports the real runtime.
        /// </summary>
        public static bool isEditor => false;
        public static bool isMobilePlatform => true;
        public static string version { get; set; } = "1.0";
        public static string identifier { get; set; } = "com.standin.game";
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static int targetFrameRate { get; set; } = -1;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static void Quit() => EngineHost.Quit();
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values != null) return values;
                values = File.Exists(FilePath)
                    ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                    : new Dictionary<string, JsonElement>();
                return values;
            }
        }

        internal static void Reload() => values = null;
        static void Put<T>(string key, T v) => Values[key] = JsonSerializer.SerializeToElement(v);

        public static void SetInt(string key, int v) => Put(key, v);
        public static void SetFloat(string key, float v) => Put(key, v);
        public static void SetString(string key, string v) => Put(key, v);
        public static int GetInt(string key, int d = 0) => Values.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out var i) ? i : d;
        public static float GetFloat(string key, float d = 0f) => Values.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : d;
        public static string GetString(string key, string d = "") => Values.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.String ? e.GetString() : d;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
    }

    public static class Resources
    {
        static readonly List<(string path, Object obj)> registered = new List<(string, Object)>();
        static readonly List<string> folders = new List<string>();

        /// <summary>The host registers an object as the asset at a path (no extension).</summary>
        public static void Register(string path, Object obj) => registered.Add((path, obj));

        /// <summary>
        /// The host names a folder that stands for a Resources folder. Its files load as assets: a .json file
        /// whose "m_Script" names a ScriptableObject class loads as that class with its fields, any other
        /// text file as a TextAsset.
        /// </summary>
        public static void AddFolder(string folder) { if (!folders.Contains(folder)) folders.Add(Path.GetFullPath(folder)); }

        internal static void Reset() { registered.Clear(); }

        public static T Load<T>(string path) where T : Object => All(path, false).OfType<T>().FirstOrDefault();
        public static Object Load(string path) => All(path, false).FirstOrDefault();
        public static T[] LoadAll<T>(string path) where T : Object => All(path, true).OfType<T>().ToArray();

        static IEnumerable<Object> All(string path, bool under)
        {
            path = path.Trim('/');
            bool Match(string p) => under ? path == "" || p == path || p.StartsWith(path + "/") : p == path;
            foreach (var (p, o) in registered) if (Match(p) && o != null) yield return o;
            foreach (var folder in folders)
            {
                if (!Directory.Exists(folder)) continue;
                foreach (var file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f))
                {
                    var rel = Path.GetRelativePath(folder, file).Replace('\\', '/');
                    rel = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
                    if (Match(rel)) yield return LoadFile(file, Path.GetFileNameWithoutExtension(file));
                }
            }
        }

        static Object LoadFile(string file, string name)
        {
            var text = File.ReadAllText(file);
            if (file.EndsWith(".json"))
            {
                using var doc = JsonDocument.Parse(text);
                if (doc.RootElement.ValueKind == JsonValueKind.Object && doc.RootElement.TryGetProperty("m_Script", out var script))
                {
                    var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script.GetString())).FirstOrDefault(t => t != null)
                        ?? throw new InvalidOperationException($"{file}: no class {script.GetString()}");
                    var so = ScriptableObject.CreateInstance(type);
                    JsonUtility.FromJsonOverwrite(text, so);
                    so.name = name;
                    return so;
                }
            }
            return new TextAsset(text) { name = name };
        }
    }

    public static class JsonUtility
    {
        /// <summary>Unity's rules: public fields and [SerializeField] private fields, no properties, no engine object references.</summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { UnityFields } }
        };

        static void UnityFields(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object || info.Type.Namespace?.StartsWith("System") == true) return;
            info.Properties.Clear();
            foreach (var f in EngineHost.SerializedFields(info.Type))
            {
                if (typeof(Object).IsAssignableFrom(f.FieldType) || info.Properties.Any(p => p.Name == f.Name)) continue;
                var p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                p.Get = o => f.GetValue(o);
                p.Set = (o, v) => f.SetValue(o, v);
                info.Properties.Add(p);
            }
        }

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) =>
            obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions(options) { WriteIndented = prettyPrint });
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        /// <summary>As in Unity, a dictionary is not read: it comes back empty.</summary>
        public static object FromJson(string json, Type type) => string.IsNullOrEmpty(json) ? null
            : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>) ? Activator.CreateInstance(type) : JsonSerializer.Deserialize(json, type, options);
        public static void FromJsonOverwrite(string json, object target)
        {
            var read = JsonSerializer.Deserialize(json, target.GetType(), options);
            using var doc = JsonDocument.Parse(json);
            foreach (var f in EngineHost.SerializedFields(target.GetType()))
                if (doc.RootElement.TryGetProperty(f.Name, out _)) f.SetValue(target, f.GetValue(read));
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        static void Write(string kind, object message) => EngineHost.logSink?.Invoke(kind + message);
        public static void Log(object message) => Write("", message);
        /// <summary>
        /// The context object is ignored here. In Unity it links the log entry to that object in
        /// the editor.
        /// </summary>
        public static void Log(object message, Object context) => Write("", message);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogWarning(object message, Object context) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogError(object message, Object context) => Write("Error: ", message);
        public static void LogErrorFormat(string format, params object[] args) => Write("Error: ", string.Format(format, args));
        public static void LogException(Exception e) => Write("Exception: ", e);
        /// <summary>
        /// These draw calls do nothing here. Unity draws the lines in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c, float duration = 0f) { }
        public static void DrawRay(Vector3 a, Vector3 d) { }
        public static void DrawRay(Vector3 a, Vector3 d, Color c, float duration = 0f) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene : IEquatable<Scene>
    {
        internal int handle;
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        /// <summary>
        /// Only the active scene and the DontDestroyOnLoad scene report loaded here, so a scene
        /// added additively gives false. In Unity every loaded scene reports true.
        /// </summary>
        public bool isLoaded => handle != 0 && SceneManager.GetActiveScene().handle == handle || this == DontDestroy;
        public bool IsValid() => handle != 0;
        public GameObject[] GetRootGameObjects()
        {
            var h = handle;
            return EngineHost.AllGameObjects.Where(g => g.scene.handle == h && g.transform.parent == null).ToArray();
        }
        internal static readonly Scene DontDestroy = new Scene { handle = -1, name = "DontDestroyOnLoad", buildIndex = -1 };
        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public bool Equals(Scene o) => handle == o.handle;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => handle;
    }

    /// <summary>
    /// Scenes are content the host registers by name (build index in registration order): a builder that
    /// creates the scene's GameObjects. Loading a scene destroys the active scene's objects (except those
    /// under DontDestroyOnLoad), runs the builder, then wakes the new objects.
    /// </summary>
    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<(int index, AsyncOperation op)> pending = new List<(int, AsyncOperation)>();
        static readonly HashSet<AsyncOperation> additive = new HashSet<AsyncOperation>();
        static Scene active;
        static int nextHandle;
        static Scene? loading;
        internal static float loadTime;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static int sceneCountInBuildSettings => scenes.Count;

        public static void Register(string name, Action build) => scenes.Add((name, build));
        internal static Scene CreationScene => loading ?? active;
        internal static void Reset() { scenes.Clear(); pending.Clear(); active = default; loading = null; sceneLoaded = null; }

        public static Scene GetActiveScene() => active;

        static int IndexOf(string name)
        {
            var i = scenes.FindIndex(s => s.name == name || s.name.EndsWith("/" + name));
            if (i < 0) throw new ArgumentException($"Scene '{name}' couldn't be loaded because it has not been added to the build settings");
            return i;
        }

        public static void LoadScene(string name) => LoadScene(IndexOf(name), LoadSceneMode.Single);
        public static void LoadScene(int index) => LoadScene(index, LoadSceneMode.Single);
        public static void LoadScene(string name, LoadSceneMode mode) => LoadScene(IndexOf(name), mode);
        /// <summary>Inside a frame the load happens at its end, as Unity's does on the next frame; from the host, at once.</summary>
        public static void LoadScene(int index, LoadSceneMode mode)
        {
            // The mode is not passed on, and both branches load as Single, destroying the current
            // root objects. Unity keeps the loaded scenes for Additive. Here only
            // LoadSceneAsync(name, mode) honours Additive.
            if (EngineHost.InFrame) pending.Add((index, new AsyncOperation()));
            else Load(index);
        }

        public static AsyncOperation LoadSceneAsync(string name) => LoadSceneAsync(IndexOf(name));
        public static AsyncOperation LoadSceneAsync(int index)
        {
            // Progress sits at 0.9 from the start here. In Unity it rises from 0 while loading,
            // and stops at 0.9 only while activation is held back.
            var op = new AsyncOperation { progress = 0.9f };
            pending.Add((index, op));
            return op;
        }

        /// <summary>An additive load keeps the scenes already there.</summary>
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode)
        {
            var op = LoadSceneAsync(IndexOf(name));
            if (mode == LoadSceneMode.Additive) additive.Add(op);
            return op;
        }

        internal static void ProcessPending()
        {
            foreach (var p in pending.ToArray())
            {
                if (!p.op.allowSceneActivation) continue;
                pending.Remove(p);
                Load(p.index, additive.Remove(p.op));
                p.op.Complete();
            }
        }

        static void Load(int index, bool add = false)
        {
            if (index < 0 || index >= scenes.Count) throw new ArgumentException($"Scene with build index {index} couldn't be loaded");
            if (!add)
                foreach (var go in EngineHost.AllGameObjects.Where(g => g.transform.parent == null && g.scene != Scene.DontDestroy).ToArray())
                    EngineHost.DestroyNow(go);
            var scene = new Scene { handle = ++nextHandle, name = scenes[index].name, buildIndex = index };
            if (!add) active = scene;
            loading = scene;
            loadTime = Time.time;
            EngineHost.suspendAwake++;
            try { scenes[index].build(); }
            finally { EngineHost.suspendAwake--; loading = null; }
            EngineHost.AwakenTree(scene.GetRootGameObjects());
            sceneLoaded?.Invoke(scene, add ? LoadSceneMode.Additive : LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static void IsNotNull<T>(T value) where T : class { if (value == null) Debug.LogError("Assertion failed: value is null"); }
        public static void IsTrue(bool condition) { if (!condition) Debug.LogError("Assertion failed: condition is false"); }
    }
}
