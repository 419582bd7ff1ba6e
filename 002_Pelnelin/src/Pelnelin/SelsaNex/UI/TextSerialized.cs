/*
 * Inspector component that builds a TextComp holding references to a legacy UI Text and two
 * TextMeshPro texts. Any of the three may be left unset and is copied as it is.
 */
using Pelnelin.Ecs;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Pelnelin.SelsaNex.UI
{
    public class TextSerialized : SerializedComponent<TextComp>
    {
        [Header("NOT ANY TEXT")] public Text text;
        public TextMeshPro tmProText;
        public TextMeshProUGUI tmProUIText;

        public override object GetComponentData(World world)
        {
            return new TextComp {text = text, tmProText = tmProText, tmProUIText = tmProUIText};
        }
    }
}
