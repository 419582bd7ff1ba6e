/*
 * Input queries: whether input is over UI, finger state now and this frame, and the finger's
 * screen position.
 */
using UnityEngine;

namespace Pelnelin.SelsaNex.Input
{
    public interface IInputHandler
    {
        bool InputOnUI();
        bool FingerDownThisFrame();
        Vector3 FingerScreenPos();
        bool FingerDown();
        bool IsFingerUpThisFrame();
    }
}
