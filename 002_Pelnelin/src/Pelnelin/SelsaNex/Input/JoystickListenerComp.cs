using Pelnelin.Ecs;
using UnityEngine;

namespace Pelnelin.SelsaNex.Input
{
    /// <summary>
    /// Holds joystick entities and an array of JoystickInputData.
    /// </summary>
    public struct JoystickListenerComp : IComponent
    {
        public Entity[] joystickEntities;
        public JoystickInputData[] inputs;
    }
}
