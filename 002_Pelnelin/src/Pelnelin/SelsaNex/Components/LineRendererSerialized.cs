/*
 * Serialized holder for a LineRendererComp whose OnValidate calls DisableAutoPropertyBlock on
 * serializedData, but only while the game is playing.
 */
using Pelnelin.Ecs;
using UnityEngine;
using ZenreLin;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex.SerializedComponents;
using Pelnelin.SelsaNex.Components;

namespace Pelnelin.SelsaNex.Components
{
    public class LineRendererSerialized : SerializedComponent<LineRendererComp>
    {
        private void OnValidate()
        {
            if (Application.isPlaying)
                serializedData.DisableAutoPropertyBlock();
        }
    }
}
