/*
 * Reads the pointer once per PreUpdate into an InputData and hands that same reading to every
 * entity with an InputListenerComp, so all listeners see one consistent finger state per frame.
 */
using Pelnelin.Ecs;

namespace Pelnelin.SelsaNex.Input
{
    /// <summary>Before the other systems update, every InputListenerComp gets the finger as the input handler reads it.</summary>
    public class InputSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<InputListenerComp> inputListenerFilter;
        private readonly IInputHandler inputHandler = new UnityInputHandler();

        public override void PreUpdate()
        {
            // InputData is a struct, so each listener gets its own copy of this frame's reading.
            var input = new InputData
            {
                fingerDown = inputHandler.FingerDown(),
                fingerDownThisFrame = inputHandler.FingerDownThisFrame(),
                fingerUpThisFrame = inputHandler.IsFingerUpThisFrame(),
                onUI = inputHandler.InputOnUI(),
                screenPos = inputHandler.FingerScreenPos()
            };
            inputListenerFilter.ForEach((ref InputListenerComp listener) => listener.input = input);
        }
    }
}
