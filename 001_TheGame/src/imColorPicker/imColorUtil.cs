/*
 * Converts colours between HSV and RGB for the colour picker. HSVToRGB takes hue as a sector from
 * 0 to 6 and builds channels as 0–255 integers before scaling them back to 0–1. It returns a
 * Color, or an IMColor when hdr is set. RGBToHSV reads the channels through IMColor and picks the
 * dominant one with a small tolerance. RGBToHSVHelper then recomputes value and saturation and
 * returns hue as a sector offset, which the caller turns into degrees in [0, 360).
 */
using System.Linq;
using UnityEngine;

namespace imColorPicker {
    public class IMColorUtil {
        /// <summary>
        /// Converts a HSV color into RGB space.
        /// </summary>
        /// <param name="H">Hue (between 0 -> 6)</param>
        /// <param name="S">Saturation (between 0 -> 1)</param>
        /// <param name="V">Value (between 0 -> 1)</param>
        /// <param name="hdr">hdr bool (true returns Value vector 3)</param>
        public static Color HSVToRGB(float H, float S, float V, bool hdr = false) {
            Color rgb = Color.black;
            // Scaling V to 0–255 makes the int casts below truncate each channel to a whole step.
            V *= 255f;

            float f = H - Mathf.Floor(H);
            float p = V * (1f - S);
            float q = V * (1f - S * f);
            float t = V * (1f - S * (1f - f));

            int R, G, B;
            // For example, H=0.5, S=1, V=1 gives V=255, f=0.5, p=0 and t=127.5, so R=255, G=127,
            // B=0, about (1, 0.498, 0). Any H of 5 or more, including values past 6, falls to the
            // last sector.
            if (H < 1) {
                R = (int)V;
                G = (int)t;
                B = (int)p;
            } else if (H < 2) {
                R = (int)q;
                G = (int)V;
                B = (int)p;
            } else if (H < 3) {
                R = (int)p;
                G = (int)V;
                B = (int)t;
            } else if (H < 4) {
                R = (int)p;
                G = (int)q;
                B = (int)V;
            } else if (H < 5) {
                R = (int)t;
                G = (int)p;
                B = (int)V;
            } else {
                R = (int)V;
                G = (int)p;
                B = (int)q;
            }

            if (hdr) {
                IMColor col = IMColor.black;
                // rgb still holds black at this point, so the added term is zero and each channel
                // comes out as R/255 capped at 1.
                col.vec3Value.x = Mathf.Min(1, ((float)R + ((rgb.r) * 255f)) / 255f);
                col.vec3Value.y = Mathf.Min(1, ((float)G + ((rgb.g) * 255f)) / 255f);
                col.vec3Value.z = Mathf.Min(1, ((float)B + ((rgb.b) * 255f)) / 255f);
                return col;
            } else {
                rgb.r = (float)R / 255;
                rgb.g = (float)G / 255;
                rgb.b = (float)B / 255;
                return rgb;
            }
        }

        /// <summary>
        /// Converts a RGB color into HSV space.
        /// </summary>
        /// <param name="color">Color parameter</param>
        /// <param name="H">Hue out value</param>
        /// <param name="S">Saturation out value</param>
        /// <param name="V">Value out value</param>
        public static void RGBToHSV(Color color, out float H, out float S, out float V) {
            H = 0;
            S = 0;
            V = 0;

            IMColor col = new IMColor(color);

            float r = col.vec3Value.x;
            float g = col.vec3Value.y;
            float b = col.vec3Value.z;

            float minColor = Mathf.Min(r, g, b);
            float maxColor = Mathf.Max(r, g, b);

            V = maxColor;

            if (V == 0) {
                H = 0;
                S = 0;
            } else {
                S = (maxColor - minColor) / V;
            }

            // A channel within this tolerance of the maximum counts as dominant. Red is checked
            // first and then green, so near-ties favour red, then green, then blue.
            float difToleranceFactor = 0.0039999998f;

            if (S == 0) {
                H = 0;
            } else if (maxColor - r <= difToleranceFactor) {
                // The helper overwrites S and V as well as H, taking V from the dominant channel.
                // For example, r=1, g=0.5, b=0 gives 0.5, which becomes 30 degrees. r=1, g=0,
                // b=0.5 gives -0.5, then -30, wrapped to 330.
                RGBToHSVHelper(0, r, g, b, out H, out S, out V);
                H *= 60;
                if (H < 0) {
                    H += 360f;
                }
            } else if (maxColor - g <= difToleranceFactor) {
                // Green's sector starts at 2, with blue and red as the other two channels. Pure
                // green (0, 1, 0) gives 2, which becomes 120 degrees.
                RGBToHSVHelper(2, g, b, r, out H, out S, out V);
                H *= 60;
                if (H < 0) {
                    H += 360f;
                }
            } else {
                RGBToHSVHelper(4, b, r, g, out H, out S, out V);
                H *= 60;
                if (H < 0) {
                    H += 360f;
                }
            }
        }

        /// <summary>
        /// Saturation below the same tolerance snaps to zero, which leaves H at the bare offset. A
        /// dominant channel at or below zero yields zero H and S.
        /// </summary>
        private static void RGBToHSVHelper(float offset, float dominantcolor, float colorone, float colortwo, out float H, out float S, out float V) {
            V = dominantcolor;

            if (V <= 0) {
                H = 0;
                S = 0;
            } else {
                float saturation = (V - Mathf.Min(colorone, colortwo)) / V;
                float oneBelow = (dominantcolor - colorone) / V;
                float twoBelow = (dominantcolor - colortwo) / V;

                if (saturation <= 0.0039999998f) {
                    S = 0;
                } else {
                    S = saturation;
                }

                // The offset of 0, 2 or 4 chooses which third of the hue circle the result starts
                // from; the other two channels' difference over the range places it in that third.
                H = S == 0 ? offset : offset + (twoBelow - oneBelow) / saturation;
            }
        }
    }
}
