/*
 * Builds a random scale jitter: it scatters sample points around the current scale and follows a
 * Bezier curve over them from point 0, ending on the current scale.
 */
using BelmeLia.Templates.Spline;
using UnityEngine;
using System;

namespace Pelnelin.Tween
{
    public class ShakeScaleTween : ITween,IScaleTween {
        private Vector3[] scalePoints;

        public static ShakeScaleTween Shake(Vector3 currentScale, float minScaleDif, float maxScaleDif, int nSamples = 5)
        {
            ShakeScaleTween t = new ShakeScaleTween();
            // An nSamples value below 4 makes the write to index 3 throw.
            t.scalePoints = new Vector3[nSamples];
            for (int i = 0; i < nSamples; i++) {
                // Each point sits minScaleDif to maxScaleDif from currentScale in a random
                // direction, so an axis can fall below zero when the difference exceeds the scale.
                t.scalePoints[i] = currentScale + (UnityEngine.Random.onUnitSphere.normalized *
                                               UnityEngine.Random.Range(minScaleDif, maxScaleDif));
            }
            // The curve ends on its fourth point, the current scale, as the shake of a position does.
            t.scalePoints[3] = currentScale;
            return t;
        }

        public Vector3 Update(float nTime) {
            return BezierMath.GetPoint(scalePoints, 0, nTime);
        }
    }
}
