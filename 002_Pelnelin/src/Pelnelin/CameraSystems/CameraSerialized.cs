/*
 * Inspector holder for CameraComp; its OnValidate does nothing.
 */
using Pelnelin.SelsaNex;
using UnityEngine;

namespace Pelnelin.CameraSystems
{
    public class CameraSerialized : SerializedComponent<CameraComp>
    {
        private void OnValidate()
        {

        }
    }
}
