using UnityEngine;

namespace Pelnelin.ZenreLin.Math;

public static class FloatMath
{
    /// <summary>
    /// Remaps a normalized value (0 -> 1) to the new min and max
    /// </summary>
    /// <param name="normalizedValue">In 0 -> 1 range</param>
    public static float Remap(float normalizedValue, float newMin, float newMax)
    {
        // For example, 0.25 between 10 and 30 gives 10 + 20 * 0.25 = 15. Values outside 0..1
        // extrapolate.
        return newMin + ((newMax - newMin) * normalizedValue);
    }

    /// <summary>
    /// Remaps a number from one set of [min, max] to another [newMin, newMax]
    /// </summary>
    /// <param name="value">The value to remap</param>
    /// <param name="min">The min value of the current range</param>
    /// <param name="max">The max value of the current range</param>
    /// <param name="newMin">The min value of the new range</param>
    /// <param name="newMax">The max value of the new range</param>
    public static float Remap(float value, float min, float max, float newMin, float newMax)
    {
        if (max - min == 0)
            throw new System.DivideByZeroException("Range Max and Range Min are same");
        return Remap(Normalize(value, min, max), newMin, newMax);
    }

    /// <summary>
    /// Not clamped: for value 5 in range 0..10 the result is 0.5, and for value 15 it is 1.5.
    /// </summary>
    public static float Normalize(float value, float min, float max)
    {
        if (max - min == 0)
            throw new System.DivideByZeroException("Range Max and Range Min are same");
        return (value - min) / (max - min);
    }

    public static bool AreSignsSame(float a, float b)
    {
        // Zero counts as positive, so -0.0 and 0 both compare as non-negative here.
        return (a < 0) == (b < 0);
    }

    /// <summary>
    /// Unlike Normalize, equal min and max are not checked here, so the division gives infinity or
    /// NaN.
    /// </summary>
    public static float SmoothStep(float value, float min, float max)
    {
        value = Mathf.Clamp01((value - min) / (max - min));
        return value * value * (3-2*value);
    }

    /// <summary>
    /// Steps till value returns in <paramref name="min"/>
    /// </summary>
    public static float Step(float value, float min)
    {
        // The C# % operator keeps the sign of the left side, so values below min give a negative
        // result.
        return (value - min) % min;
    }

    /// <summary>
    /// Similar to %, but returns minimum to <paramref name="max"/>
    /// </summary>
    public static float Repeat(float value, float min, float max)
    {
        // Loops the value around the range, counted from min
        return Mathf.Repeat(value - min, max - min) + min;
    }

    /// <summary>
    /// An empty array gives 0 / 0, which is NaN.
    /// </summary>
    public static float Mean(float[] values)
    {
        float total = 0;
        foreach(float value in values)
            total += value;

        return total / (float)values.Length;
    }

    /// <summary>
    /// Frame-rate independent lerp factor. With sharpness 10 and deltaTime 0.1 the result is 1 -
    /// e^-1, about 0.632.
    /// </summary>
    public static float LerpT(float deltaTime, float sharpness = 10)
    {
        return 1f - Mathf.Exp(-sharpness * deltaTime);
    }


    public static float ScaleBetween01(float input, float scaleMax)
    {
        return ScaleBetween(input, 0f, 1f, 0f, scaleMax);
    }

    public static float ScaleBetween(float input, float rangeMin, float rangeMax, float scaleMin, float scaleMax)
    {
        // The input's place in its range carries over to the scale: 0.5 in 0..1 gives the middle
        // of scaleMin..scaleMax.
        float completeScale = rangeMax - rangeMin;
        return scaleMin + ((input - rangeMin) * (scaleMax - scaleMin) / completeScale);
    }
}
