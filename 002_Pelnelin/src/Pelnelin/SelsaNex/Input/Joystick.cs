using UnityEngine;

namespace Pelnelin.SelsaNex.Input
{
    /// <summary>
    /// A floating on-screen joystick: a drag from where the finger went down gives Direction, a
    /// ground-plane vector (screen x to world x, screen y to world z) whose length reaches 1 at
    /// radius pixels. Disabled, it reads no input.
    /// </summary>
    public class Joystick : MonoBehaviour
    {
        public float radius = 100f;
        private readonly IInputHandler input = new UnityInputHandler();
        private Vector3 origin;
        private bool dragging;

        public Vector3 Direction { get; private set; }

        private void Update()
        {
            if (input.FingerDownThisFrame() && !input.InputOnUI())
            {
                origin = input.FingerScreenPos();
                dragging = true;
            }
            if (!dragging || !input.FingerDown())
            {
                dragging = false;
                Direction = Vector3.zero;
                return;
            }
            var drag = (input.FingerScreenPos() - origin) / radius;
            Direction = Vector3.ClampMagnitude(new Vector3(drag.x, 0f, drag.y), 1f);
        }

        private void OnDisable()
        {
            dragging = false;
            Direction = Vector3.zero;
        }
    }

    /// <summary>Reads the engine's pointer: the mouse, or the first finger on a device.</summary>
    public class UnityInputHandler : IInputHandler
    {
        public bool InputOnUI() => UnityEngine.EventSystems.EventSystem.current != null && UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject();
        public bool FingerDownThisFrame() => UnityEngine.Input.GetMouseButtonDown(0);
        public Vector3 FingerScreenPos() => UnityEngine.Input.mousePosition;
        public bool FingerDown() => UnityEngine.Input.GetMouseButton(0);
        public bool IsFingerUpThisFrame() => UnityEngine.Input.GetMouseButtonUp(0);
    }
}
