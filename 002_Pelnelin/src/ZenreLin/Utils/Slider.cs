/*
 * A value inside a min to max range, stored as an absolute value alongside the range, with readers
 * for the raw, normalized and signed-normalized forms.
 */
using UnityEngine;

namespace ZenreLin.Utils
{
    public struct Slider
    {
        /// <summary>
        /// initValue is a fraction of the range and is clamped to 0..1; New(10, 20, 0.5f) stores
        /// 15.
        /// </summary>
        public static Slider New(float min, float max, float initValue)
        {
            return new Slider
            {
                min = min,
                max = max,
                lenght = max - min,
                value = Mathf.Clamp01(initValue) * (max - min) + min
            };
        }
        public static Slider New01(float initValue)
        {
            return New(0f, 1f, initValue);
        }
        public static Slider NewMid(float min, float max)
        {
            return New(min, max, 0.5f);
        }
        public static Slider NewFull(float min, float max)
        {
            return New(min, max, 1f);
        }
        public static Slider NewEmpty(float min, float max)
        {
            return New(min, max, 0f);
        }

        public float Normalized
        {
            get
            {
                // Maps min..max to 0..1; for a range of 10 to 20, a value of 15 gives 0.5.
                return (value - min) / lenght;
            }
        }

        public float Value
        {
            get
            {
                return value;
            }
        }

        public float SignedNormalized
        {
            get
            {
                // Maps 0..1 to -1..1: 0.25 gives -0.5.
                return (Normalized - 0.5f) * 2f;
            }
        }

        /// <summary>
        /// Neither this nor Move clamps, so fractions outside 0..1 put the value outside min..max.
        /// Slider is a struct, so calling this on a copy changes only the copy.
        /// </summary>
        public void SetNormalizedValue(float nValue) {
            value = nValue * lenght + min;
        }

        public void Move(float movement)
        {
            SetNormalizedValue(Normalized + movement);
        }

        private float min;
        private float max;
        private float lenght;
        private float value;
    }
}
