/*
 * Interpolates between evenly spaced values as t runs over [0, 1], using smoothstep or a given
 * easing function.
 */
using static Pelnelin.Tween.Easing;
using UnityEngine;

namespace Pelnelin.ZenreLin.Math;

public class SmoothRandom
{
    public readonly float[] values;
    private readonly float stepLength;

    /// <summary>The values are spread evenly over [0, 1]: n values make n - 1 steps.</summary>
    public SmoothRandom(params float[] values)
    {
        this.values = values;
        stepLength = 1f / (values.Length - 1);
    }

    public float Sample(float t)
    {        
        t = Mathf.Clamp01(t);
        
        // With 5 values the step is 0.25: t 0.6 gives position 2 and rest 0.1, a blend 0.4 of the
        // way from values[2] to values[3].
        int position = (int) (t / stepLength);
        // At t of 1 there is no next value, so the last one is returned.
        if( position >= values.Length - 1) {
            return values[values.Length-1];
        }
        
        float rest = t - (position * stepLength);
        return Mathf.SmoothStep(values[position] , values[position+1] , (rest / stepLength) );
    }

    public float Sample(float t, EasingFunction ease)
    {        
        t = Mathf.Clamp01(t);
        
        int position = (int) (t / stepLength);
        if( position >= values.Length - 1) {
            return values[values.Length-1];
        }
        
        float rest = t - (position * stepLength);
        return Mathf.LerpUnclamped(values[position], values[position+1], ease(rest / stepLength));
    }
}
