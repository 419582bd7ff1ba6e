using UnityEngine;
using UnityEngine.EventSystems;

namespace Pelnelin.SelsaNex.UI
{
    public class ButtonMono : MonoBehaviour
    {
        /// <summary>
        /// Nothing in this class sets or clears it; other code must do both.
        /// </summary>
        public bool clicked;
    }
}
