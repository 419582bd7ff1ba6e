/*
 * Component for a floating text message: a Timer and a TextMeshPro text. Its target transform is
 * not serialized, so it is set at runtime instead of in the inspector.
 */
using Pelnelin.Ecs;
using ZenreLin.Utils;
using TMPro;

namespace TheGame.Scripts.Message
{
    [System.Serializable]
    public struct MessageComp : IComponent
    {
        public Timer timer;

        public TextMeshPro textMeshPro;

        /// <summary>What the message floats above.</summary>
        [System.NonSerialized] public UnityEngine.Transform target;
    }
}
