using Pelnelin.Ecs;
using TMPro;
using UnityEngine.UI;

namespace Pelnelin.SelsaNex.UI
{
    /// <summary>The text objects of an entity; whichever are set show the same string.</summary>
    public struct TextComp : IComponent
    {
        public Text text;
        public TextMeshPro tmProText;
        public TextMeshProUGUI tmProUIText;
    }
}

namespace Pelnelin.SelsaNex.UI.Events
{
    /// <summary>The entity's button was clicked this frame (a one-frame component).</summary>
    public struct ButtonClickedEvent : IComponent
    {
    }
}
