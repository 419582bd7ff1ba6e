// Stand-in for the parts of the imColorPicker asset that the game calls and that are not in the
// project: IMColor (a colour as a vector) and IMColorPicker (an immediate-mode HSV picker drawn with
// the GUI's sliders).
using UnityEngine;

namespace imColorPicker
{
    public struct IMColor
    {
        public Vector3 vec3Value;

        public IMColor(Color color) { vec3Value = new Vector3(color.r, color.g, color.b); }

        public static IMColor black => new IMColor(Color.black);

        public static implicit operator Color(IMColor color) => new Color(color.vec3Value.x, color.vec3Value.y, color.vec3Value.z);
    }

    public class IMColorPicker
    {
        public Color color;

        public IMColorPicker(Color color) { this.color = color; }

        /// <summary>Hue, saturation and value sliders in the rectangle; the colour follows them.</summary>
        public void DrawWindow(Rect rect)
        {
            IMColorUtil.RGBToHSV(color, out var h, out var s, out var v);
            var row = rect.height / 3f;
            h = GUI.HorizontalSlider(new Rect(rect.x, rect.y, rect.width, row), h / 60f, 0f, 6f);
            s = GUI.HorizontalSlider(new Rect(rect.x, rect.y + row, rect.width, row), s, 0f, 1f);
            v = GUI.HorizontalSlider(new Rect(rect.x, rect.y + 2 * row, rect.width, row), v, 0f, 1f);
            color = IMColorUtil.HSVToRGB(h, s, v);
        }
    }
}
