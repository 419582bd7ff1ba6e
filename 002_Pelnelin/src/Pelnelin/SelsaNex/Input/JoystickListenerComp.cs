using Pelnelin.Ecs;
using UnityEngine;

namespace Pelnelin.SelsaNex.Input
{
    /// <summary>
    /// Holds joystick entities and an array of JoystickInputData; parameters is what the
    /// entity reads of the joystick that drives it.
    /// </summary>
    public struct JoystickListenerComp : IComponent
    {
        public JoystickInputData parameters;
        public Entity[] joystickEntities;
        public JoystickInputData[] inputs;
    }

    /// <summary>Makes its entity listen to a joystick; which one is bound when the level starts.</summary>
    public class JoystickListenerSerialized : SerializedComponent<JoystickListenerComp>
    {
    }
}
