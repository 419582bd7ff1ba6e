// Stand-in for the Unity engine's navigation (UnityEngine.AI), uGUI (UnityEngine.UI, EventSystems,
// Events), TextMesh Pro and the editor API the player build touches. The navigation mesh is the open
// plane: paths are straight lines, and an agent moves toward its destination at its speed each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }
    public enum ObstacleAvoidanceType { NoObstacleAvoidance, LowQualityObstacleAvoidance, HighQualityObstacleAvoidance }

    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
        public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid;
        public void ClearCorners() { corners = new Vector3[0]; status = NavMeshPathStatus.PathInvalid; }
        public int GetCornersNonAlloc(Vector3[] results) { var n = Math.Min(results.Length, corners.Length); Array.Copy(corners, results, n); return n; }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public bool hit { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;
        /// <summary>
        /// This stub always succeeds and returns the source position itself, whatever maxDistance,
        /// unlike Unity, which snaps to the nearest baked NavMesh point and returns false when none
        /// lies within reach.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, hit = true };
            return true;
        }
        /// <summary>
        /// This always gives a two-corner straight line marked PathComplete, unlike Unity, which
        /// routes around unwalkable areas and can report a partial or invalid path.
        /// </summary>
        public static bool CalculatePath(Vector3 source, Vector3 target, int areaMask, NavMeshPath path)
        {
            path.corners = new[] { source, target };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3 destinationValue;
        public float speed = 3.5f, angularSpeed = 120f, acceleration = 8f, stoppingDistance, radius = 0.5f, height = 2f, baseOffset;
        public bool updateRotation = true, updatePosition = true, autoBraking = true, autoTraverseOffMeshLink = true, isStopped;
        public int avoidancePriority = 50, areaMask = -1;
        public ObstacleAvoidanceType obstacleAvoidanceType;
        public Vector3 velocity { get; set; }
        public bool hasPath { get; private set; }
        /// <summary>
        /// This is always false here, unlike Unity, which keeps it true while a requested path is
        /// still being computed.
        /// </summary>
        public bool pathPending => false;
        /// <summary>
        /// Any enabled agent on an active object counts as on the mesh here, unlike Unity, which
        /// requires the agent to be placed on a NavMesh.
        /// </summary>
        public bool isOnNavMesh => enabled && gameObject.activeInHierarchy;
        /// <summary>
        /// This is the straight distance to the destination, height included, unlike Unity, which
        /// measures along the path's corners.
        /// </summary>
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destinationValue) : 0f;
        public Vector3 destination { get => destinationValue; set => SetDestination(value); }
        public Vector3 nextPosition { get => transform.position; set => transform.position = value; }
        public NavMeshPath path { get { var p = new NavMeshPath(); NavMesh.CalculatePath(transform.position, destinationValue, -1, p); return p; } }

        public bool SetDestination(Vector3 target) { destinationValue = target; hasPath = true; return true; }
        public bool SetPath(NavMeshPath p) { if (p.corners.Length == 0) return false; return SetDestination(p.corners[p.corners.Length - 1]); }
        public bool CalculatePath(Vector3 target, NavMeshPath p) => NavMesh.CalculatePath(transform.position, target, areaMask, p);
        public void ResetPath() { hasPath = false; velocity = Vector3.zero; }
        public bool Warp(Vector3 position) { transform.position = position; destinationValue = position; hasPath = false; velocity = Vector3.zero; return true; }
        public void Move(Vector3 offset) => transform.position += offset;

        /// <summary>Called by the frame loop: a straight step toward the destination, turning toward the way it moves.</summary>
        internal void Tick(float dt)
        {
            if (!hasPath || isStopped || dt <= 0f) { if (!hasPath || isStopped) velocity = hasPath ? Vector3.zero : velocity; return; }
            var pos = transform.position;
            var to = destinationValue - pos; to.y = 0f;
            var dist = to.magnitude;
            if (dist <= Math.Max(stoppingDistance, 1e-3f)) { velocity = Vector3.zero; if (dist <= 1e-3f) hasPath = false; return; }
            // Velocity jumps straight to full speed here, while acceleration, autoBraking, radius
            // and avoidance go unused, unlike Unity's agent, which speeds up, brakes and steers
            // around other agents.
            var step = Math.Min(speed * dt, dist);
            var dir = to / dist;
            velocity = dir * speed;
            if (updatePosition) transform.position = pos + dir * step;
            if (updateRotation) transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(dir), angularSpeed * dt);
        }
    }

    public class NavMeshObstacle : Behaviour { public bool carving; }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEventBase
    {
        public void RemoveAllListeners() => Clear();
        internal virtual void Clear() { }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction a) => listeners.Add(a);
        public void RemoveListener(UnityAction a) => listeners.Remove(a);
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
        internal override void Clear() => listeners.Clear();
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) => listeners.Add(a);
        public void RemoveListener(UnityAction<T0> a) => listeners.Remove(a);
        public void Invoke(T0 arg) { foreach (var l in listeners.ToArray()) l(arg); }
        internal override void Clear() => listeners.Clear();
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public Vector2 position, delta, pressPosition;
        public int pointerId;
    }

    /// <summary>The host marks the pointer as over UI with <see cref="pointerOverUI"/>; nothing is hit-tested.</summary>
    public class EventSystem : Behaviour
    {
        public static EventSystem current => FindObjectOfType<EventSystem>();
        public static bool pointerOverUI;
        public bool IsPointerOverGameObject() => pointerOverUI;
        public bool IsPointerOverGameObject(int pointerId) => pointerOverUI;
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => transform as RectTransform;
        public Canvas canvas => GetComponentInParent<Canvas>();
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite;
        public float fillAmount = 1f;
        public Type type;
        public bool preserveAspect;
    }

    public class RawImage : MaskableGraphic { public Texture texture; }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Selectable : Behaviour
    {
        public Graphic targetGraphic;
        public bool interactable = true;
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
    }

    /// <summary>The host clicks it with <see cref="Click"/>, which invokes onClick as a tap does.</summary>
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public void Click() { if (interactable && isActiveAndEnabled) onClick.Invoke(); }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool value;
        public bool isOn { get => value; set { if (this.value == value) return; this.value = value; onValueChanged.Invoke(value); } }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        /// <summary>
        /// Setting value here neither clamps it to minValue..maxValue nor fires onValueChanged,
        /// unlike Unity's Slider, which does both.
        /// </summary>
        public float minValue, maxValue = 1f, value;
    }

    public class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution = new Vector2(1080, 1920);
        public float matchWidthOrHeight;
    }

    public class GraphicRaycaster : Behaviour { }
    public class LayoutElement : Behaviour { public float preferredWidth, preferredHeight; }
}

namespace TMPro
{
    public enum TextAlignmentOptions { Center = 514, Left = 513, Right = 516 }

    public abstract class TMP_Text : UnityEngine.UI.MaskableGraphic
    {
        public string text = "";
        public float fontSize = 36f;
        public TextAlignmentOptions alignment = TextAlignmentOptions.Left;
        public void SetText(string t) => text = t;
    }

    public class TextMeshPro : TMP_Text { }
    public class TextMeshProUGUI : TMP_Text { }
}

namespace UnityEditor
{
    using UnityEngine;

    public static class EditorApplication
    {
        public static bool isPlaying => true;
        public static bool isPaused;
    }

    public static class Handles
    {
        public static Color color;
        /// <summary>
        /// This draws nothing here, unlike Unity, which draws an arrow in the Scene view.
        /// </summary>
        public static void ArrowHandleCap(int id, Vector3 position, Quaternion rotation, float size, EventType eventType) { }
    }
}
