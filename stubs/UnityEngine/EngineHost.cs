// Stand-in for the Unity engine's player loop. The host program (tests, the example) drives it: each
// EngineHost.Step(dt) advances Time by dt and runs one frame in Unity's order (Start, FixedUpdate steps
// with physics, Update, coroutines, NavMeshAgent movement, LateUpdate, end-of-frame destroys and scene
// loads). Messages are found by name through reflection, private or not.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every live GameObject and MonoBehaviour in static lists, which the frame loop, the
    /// searches and Reset share. A component added while suspendAwake is zero gets Awake and
    /// OnEnable at once; Instantiate raises that counter while it copies a tree, remaps references
    /// to copied objects, then wakes the whole copy. Destroy calls are only queued, and are carried
    /// out after LateUpdate and OnGUI, children first, with OnDisable and OnDestroy sent on the
    /// way. Each Coroutine holds a stack of enumerators, so a nested routine runs to its end before
    /// its caller goes on, and it resumes when its current yield value is satisfied.
    /// </summary>
    public static class EngineHost
    {
        static readonly List<GameObject> gameObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<(Object obj, float at)> timedDestroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();
        internal static int suspendAwake;
        static float fixedAccumulator;
        static bool inFrame;

        /// <summary>When true, an exception thrown by a message or coroutine is rethrown to the host; else it is logged, as Unity does.</summary>
        public static bool rethrowExceptions;
        /// <summary>Where Debug output goes; null discards it.</summary>
        public static Action<string> logSink = Console.WriteLine;

        public static IEnumerable<GameObject> AllGameObjects => gameObjects.Where(g => !g.destroyed).ToArray();

        /// <summary>Forgets every object, scene, registered resource and cached preference: a fresh start of the player (the persistent folder stays).</summary>
        public static void Reset()
        {
            foreach (var go in gameObjects.ToArray()) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            gameObjects.Clear(); behaviours.Clear(); destroyQueue.Clear(); timedDestroys.Clear();
            fixedAccumulator = 0f; suspendAwake = 0; inFrame = false;
            Time.Reset(); Input.Reset(); SceneManager.Reset(); Resources.Reset(); PlayerPrefs.Reload(); Physics.Reset();
        }

        /// <summary>
        /// Makes a GameObject tree an asset, as a prefab is: it leaves the scene, gets no messages
        /// and is found by no search; Instantiate makes live copies of it. Build it in a scene
        /// builder (or inactive) so that it wakes only in its copies.
        /// </summary>
        public static GameObject AsPrefab(GameObject root)
        {
            foreach (var t in root.GetComponentsInChildren<Transform>(true))
            {
                gameObjects.Remove(t.gameObject);
                foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>()) behaviours.Remove(mb);
                t.gameObject.sceneValue = default;
            }
            return root;
        }

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Step(float dt)
        {
            inFrame = true;
            Time.BeginFrame(dt);
            RunStarts();
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                var frameDelta = Time.deltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                if (Physics.autoSimulation) Physics.Simulate(Time.fixedDeltaTime);
                ResumeCoroutines(true);
                Time.deltaTime = frameDelta;
            }
            Broadcast("Update");
            ResumeCoroutines(false);
            foreach (var agent in Object.FindObjectsOfType<NavMeshAgent>()) agent.Tick(Time.deltaTime);
            Broadcast("LateUpdate");
            // OnGUI is sent exactly once per frame here, with no event to handle, unlike Unity,
            // which can call it several times a frame (for layout, repaint and each input event).
            Broadcast("OnGUI");
            EndFrame();
            inFrame = false;
        }

        /// <summary>Runs frames of dt until the given time has passed.</summary>
        public static void Run(float seconds, float dt = 1f / 30f)
        {
            for (float t = 0f; t < seconds - 1e-5f; t += dt) Step(dt);
        }

        /// <summary>Application.Quit as the player does it: OnApplicationQuit to every behaviour, then the preferences are saved.</summary>
        public static void Quit()
        {
            foreach (var mb in behaviours.ToArray()) if (!mb.destroyed) Send(mb, "OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        static void EndFrame()
        {
            foreach (var td in timedDestroys.Where(t => t.at <= Time.time).ToArray())
            {
                timedDestroys.Remove(td);
                if (!td.obj.destroyed) destroyQueue.Add(td.obj);
            }
            while (destroyQueue.Count > 0)
            {
                var o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (!o.destroyed) DestroyNow(o);
            }
            SceneManager.ProcessPending();
            Input.EndFrame();
        }

        internal static bool InFrame => inFrame;

        static void RunStarts()
        {
            for (int pass = 0; pass < 8; pass++)
            {
                var pending = behaviours.Where(b => b.awoken && !b.started && b.IsActiveAndEnabled).ToArray();
                if (pending.Length == 0) return;
                foreach (var mb in pending)
                {
                    if (mb.started || !mb.IsActiveAndEnabled) continue;
                    mb.started = true;
                    var r = Send(mb, "Start", null);
                    if (r is IEnumerator e) mb.StartCoroutine(e);
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (var mb in behaviours.ToArray())
                if (mb.started && mb.IsActiveAndEnabled) Send(mb, message, null);
        }

        internal static MethodInfo FindMessage(Type t, string name)
        {
            if (messageCache.TryGetValue((t, name), out var m)) return m;
            for (var c = t; c != null && c != typeof(MonoBehaviour); c = c.BaseType)
            {
                m = c.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsAbstract);
                if (m != null) break;
            }
            return messageCache[(t, name)] = m;
        }

        /// <summary>Calls the message on one behaviour if it declares it; returns what it returned.</summary>
        public static object Send(MonoBehaviour mb, string message, object arg)
        {
            var m = FindMessage(mb.GetType(), message);
            if (m == null) return null;
            try
            {
                return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        internal static void Report(Exception e)
        {
            if (rethrowExceptions) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
            Debug.LogException(e);
        }

        internal static void Register(GameObject go) => gameObjects.Add(go);

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (suspendAwake == 0) Awaken(mb);
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            mb.awoken = true;
            Send(mb, "Awake", null);
            if (mb.IsActiveAndEnabled && !mb.onEnabledCalled) { mb.onEnabledCalled = true; Send(mb, "OnEnable", null); }
        }

        /// <summary>Runs Awake and OnEnable for every behaviour under these roots, in creation order (after a scene build or an Instantiate).</summary>
        internal static void AwakenTree(IEnumerable<GameObject> roots)
        {
            var set = new HashSet<GameObject>();
            void Walk(Transform t) { set.Add(t.gameObject); foreach (var c in t.children) Walk(c); }
            foreach (var r in roots) Walk(r.transform);
            foreach (var mb in behaviours.Where(b => set.Contains(b.gameObject)).ToArray()) Awaken(mb);
        }

        internal static List<(MonoBehaviour, bool)> ActiveStates(GameObject go)
        {
            var list = new List<(MonoBehaviour, bool)>();
            foreach (var mb in go.GetComponentsInChildren<MonoBehaviour>(true)) list.Add((mb, mb.IsActiveAndEnabled));
            return list;
        }

        internal static void ActivationChanged(List<(MonoBehaviour mb, bool was)> before)
        {
            if (suspendAwake > 0) return;
            foreach (var (mb, was) in before)
            {
                var now = mb.IsActiveAndEnabled;
                if (!mb.awoken) { Awaken(mb); continue; }
                if (was && !now) Disable(mb, !mb.gameObject.activeInHierarchy);
                else if (!was && now) { mb.onEnabledCalled = true; Send(mb, "OnEnable", null); }
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool wasActive)
        {
            if (!mb.awoken) { if (suspendAwake == 0) Awaken(mb); return; }
            var now = mb.IsActiveAndEnabled;
            if (wasActive && !now) Disable(mb, false);
            else if (!wasActive && now) { mb.onEnabledCalled = true; Send(mb, "OnEnable", null); }
        }

        static void Disable(MonoBehaviour mb, bool stopCoroutines)
        {
            mb.onEnabledCalled = false;
            Send(mb, "OnDisable", null);
            if (stopCoroutines) mb.StopAllCoroutines();
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            if (t > 0f) { timedDestroys.Add((obj, Time.time + t)); return; }
            if (obj.destroyQueued) return;
            obj.destroyQueued = true;
            destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray()) DestroyBehaviour(mb);
                foreach (var c in go.components) c.destroyed = true;
                go.transform.parentValue?.children.Remove(go.transform);
                go.destroyed = true;
                gameObjects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) DestroyBehaviour(mb);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyBehaviour(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (mb.onEnabledCalled && mb.IsActiveAndEnabled) Disable(mb, false);
            mb.StopAllCoroutines();
            if (mb.awoken) Send(mb, "OnDestroy", null);
            mb.destroyed = true;
            behaviours.Remove(mb);
        }

        // ---- coroutines ----

        static void ResumeCoroutines(bool fixedPhase)
        {
            foreach (var mb in behaviours.ToArray())
            {
                if (mb.coroutines.Count == 0) continue;
                foreach (var c in mb.coroutines.ToArray())
                {
                    if (c.finished) continue;
                    if (mb.destroyed || !mb.gameObject.activeInHierarchy) { mb.StopCoroutine(c); continue; }
                    if (c.Ready(fixedPhase)) c.Step();
                }
            }
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot, bool worldStays)
        {
            if (original is GameObject || original is Component)
            {
                var srcGo = original as GameObject ?? ((Component)original).gameObject;
                var map = new Dictionary<object, object>();
                suspendAwake++;
                GameObject copy;
                try
                {
                    copy = CloneTree(srcGo, map);
                    foreach (var pair in map.ToArray())
                        if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, map);
                }
                finally { suspendAwake--; }
                copy.name = srcGo.name + "(Clone)";
                var tr = copy.transform;
                if (parent != null) tr.SetParent(parent, worldStays);
                if (pos.HasValue) { tr.position = pos.Value; tr.rotation = rot.Value; }
                AwakenTree(new[] { copy });
                return original is GameObject ? copy : (Object)map[original];
            }
            var clone = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, clone, new Dictionary<object, object>());
            clone.name = original.name + "(Clone)";
            return clone;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelfValue = src.activeSelfValue };
            map[src] = go;
            var st = src.transform;
            if (st is RectTransform srt)
            {
                go.components[0] = new RectTransform { gameObjectValue = go, anchoredPosition = srt.anchoredPosition, sizeDelta = srt.sizeDelta, anchorMin = srt.anchorMin, anchorMax = srt.anchorMax, pivot = srt.pivot };
            }
            var t = go.transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            map[st] = t;
            foreach (var c in src.components.Skip(1))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObjectValue = go;
                if (c is Behaviour b) ((Behaviour)nc).enabledValue = b.enabledValue;
                go.components.Add(nc);
                map[c] = nc;
                ComponentAdded(nc);
            }
            foreach (var child in st.children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.parentValue = t;
                t.children.Add(cc.transform);
            }
            return go;
        }

        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType) &&
            (f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.IsDefined(typeof(SerializeReference)));

        internal static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            for (var c = t; c != null && c != typeof(object) && c != typeof(Object) && c != typeof(Component) && c != typeof(Behaviour) && c != typeof(MonoBehaviour); c = c.BaseType)
                foreach (var f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) yield return f;
        }

        /// <summary>As Unity's serializer does, a new component's serialized lists, arrays and plain serializable objects are empty rather than null.</summary>
        internal static void FillSerializedCollections(object component)
        {
            foreach (var f in SerializedFields(component.GetType()))
            {
                if (f.GetValue(component) != null) continue;
                var t = f.FieldType;
                if (t.IsArray) f.SetValue(component, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(component, Activator.CreateInstance(t));
                else if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null && t != typeof(string))
                    f.SetValue(component, Activator.CreateInstance(t));
            }
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (var f in SerializedFields(src.GetType())) f.SetValue(dst, Remap(f.GetValue(src), map, 0));
        }

        static object Remap(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || depth > 12) return v;
            if (v is Object uo) return map.TryGetValue(uo, out var m) ? m : uo;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) nl.Add(Remap(e, map, depth + 1));
                return nl;
            }
            if (t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false))
            {
                if (t.Namespace != null && t.Namespace.StartsWith("System")) return v;
                // GetValue already handed a fresh box of a struct, so it is written in place.
                var copy = t.IsValueType ? v : Activator.CreateInstance(t, true);
                foreach (var f in SerializedFields(t)) f.SetValue(copy, Remap(f.GetValue(v), map, depth + 1));
                return copy;
            }
            return v;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.unscaledTime + time; }
        public override bool keepWaiting => Time.unscaledTime < until;
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly IEnumerator Root;
        internal bool finished;
        object waitingOn;
        int yieldFrame;
        float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; Root = routine; stack.Push(routine); }

        internal bool Ready(bool fixedPhase)
        {
            switch (waitingOn)
            {
                case WaitForFixedUpdate _: return fixedPhase;
                case var _ when fixedPhase: return false;
                case WaitForSeconds _: return Time.time >= resumeAt - 1e-5f;
                case CustomYieldInstruction c: return !c.keepWaiting;
                case Coroutine c: return c.finished;
                case AsyncOperation op: return op.isDone;
                // A WaitForEndOfFrame reaches this default case in this stub, so it resumes after
                // Update on the next frame, unlike Unity, which resumes it at the end of the same
                // frame after rendering.
                default: return Time.frameCount > yieldFrame;
            }
        }

        internal void Step()
        {
            while (!finished)
            {
                var top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Finish(); EngineHost.Report(e); return; }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Finish(); return; }
                    continue;
                }
                var cur = top.Current;
                if (cur is IEnumerator nested && !(cur is CustomYieldInstruction)) { stack.Push(nested); continue; }
                waitingOn = cur;
                yieldFrame = Time.frameCount;
                if (cur is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
        }

        void Finish() { finished = true; owner.coroutines.Remove(this); }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;
        internal void Complete() { isDone = true; progress = 1f; completed?.Invoke(this); }
    }
}
