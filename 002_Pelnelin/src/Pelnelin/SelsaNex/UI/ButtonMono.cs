using Pelnelin.Ecs;
using UnityEngine;

namespace Pelnelin.SelsaNex.UI
{
    /// <summary>The scene half of a button entity: it hands on its ButtonComp and keeps the click flag.</summary>
    public class ButtonMono : SerializedComponent<ButtonComp>
    {
        /// <summary>
        /// Set when the Button beside it is clicked, and cleared after the frame, once the systems
        /// have seen it.
        /// </summary>
        public bool clicked;

        private void Awake()
        {
            if (TryGetComponent(out UnityEngine.UI.Button button))
                button.onClick.AddListener(() => clicked = true);
        }

        private void LateUpdate()
        {
            clicked = false;
        }

        public override object GetComponentData(World world) => new ButtonComp { buttonMono = this };
    }
}
