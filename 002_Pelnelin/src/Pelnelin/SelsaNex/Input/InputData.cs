using UnityEngine;

namespace Pelnelin.SelsaNex.Input
{
    /// <summary>One finger as an input handler saw it this frame.</summary>
    public struct InputData
    {
        public bool fingerDown;
        public bool fingerDownThisFrame;
        public bool fingerUpThisFrame;
        public bool onUI;
        public Vector3 screenPos;
    }

    /// <summary>What an entity reads of one joystick.</summary>
    public struct JoystickInputData
    {
        public Joystick joystick;
    }
}
