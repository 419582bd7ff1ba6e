/*
 * Static helpers that turn a normalized time into a value: eased lerps between two values,
 * piecewise-linear sampling of arrays split into Length-1 equal segments, and remappings of time
 * that loop, bounce or swing.
 */
using UnityEngine;
using static Pelnelin.Tween.Easing;
using Pelnelin.Ecs;


namespace Pelnelin.Tween
{
	public static class Interpolations
	{
		/// <summary>
		/// The lerp is unclamped, so an easing that overshoots 0 or 1 carries the value past start
		/// or end.
		/// </summary>
		public static float Interpolate(float start, float end, float nTime, EasingFunction f) => Mathf.LerpUnclamped(start, end, f(nTime));
		
		public static Vector2 Interpolate(Vector2 start, Vector2 end, float nTime, EasingFunction f) => 
			Vector2.LerpUnclamped(start, end, f(nTime));
		
		public static Vector3 Interpolate(Vector3 start, Vector3 end, float nTime, EasingFunction f) => 
			Vector3.LerpUnclamped(start, end, f(nTime));
		
		public static Vector3 Sample(Vector3[] values, float nTime)
		{
			// With 5 values and nTime 0.6, 0.6*4 = 2.4 floors to segment 2, and the gradient below
			// is (0.6-0.5)*4 = 0.4 of the step from values[2] to values[3].
			int singleValueIdx = Mathf.FloorToInt(nTime * (values.Length - 1));
			
			if(Mathf.Approximately(singleValueIdx, values.Length-1))
				return values[singleValueIdx];

			float singleNormalizedTime = NormalizedIdx(singleValueIdx, values.Length - 1);
			Vector3 gradient = (nTime - singleNormalizedTime) * (values.Length - 1) * (values[singleValueIdx + 1] - values[singleValueIdx]);
			return values[singleValueIdx] + gradient;
		}
		
		public static Vector3 Sample(Vector2[] values, float nTime)
		{
			int singleValueIdx = Mathf.FloorToInt(nTime * (values.Length - 1));
			
			if (Mathf.Approximately(singleValueIdx, values.Length - 1))
				return values[singleValueIdx];

			float singleNormalizedTime = NormalizedIdx(singleValueIdx, values.Length - 1);
			Vector2 gradient = (nTime - singleNormalizedTime) * (values.Length - 1) * (values[singleValueIdx + 1] - values[singleValueIdx]);
			return values[singleValueIdx] + gradient;
		}
		
		public static Quaternion Sample(Quaternion[] values, float nTime)
		{
			int singleValueIdx = Mathf.FloorToInt(nTime * (values.Length - 1));
			
			if(Mathf.Approximately(singleValueIdx, values.Length-1))
				return values[singleValueIdx];

			float singleNormalizedTime = NormalizedIdx(singleValueIdx, values.Length - 1);
			Quaternion slerp = new Quaternion();
			// Slerps by the fraction inside the segment, the same 0.4 as for 5 values at 0.6
			// above.
			slerp = Quaternion.Slerp(values[singleValueIdx], values[singleValueIdx + 1], nTime * (values.Length - 1) - singleValueIdx);
			return slerp;
		}

		public static float Sample(float[] values, float nTime)
		{
			int singleValueIdx = Mathf.FloorToInt(nTime * (values.Length - 1));

			if (Mathf.Approximately(singleValueIdx, values.Length - 1))
				return values[singleValueIdx];

			float singleNormalizedTime = NormalizedIdx(singleValueIdx, values.Length - 1);
			float gradient = (nTime - singleNormalizedTime) * (values.Length - 1) * (values[singleValueIdx + 1] -values[singleValueIdx]);
			return values[singleValueIdx] + gradient;
		}

		public static void Sample<T>(T[] values, float nTime, out T v1, out T v2, out float tt)
		{
			int lastIdx = values.Length - 1;
			// Clamping keeps both indices in range: nTime 1 gives lowerBound and upperBound both
			// lastIdx with tt 0, so the last value comes back whole; 0.6 over 5 values gives 2, 3
			// and 0.4.
			float scaledTime = Mathf.Clamp01(nTime) * lastIdx;
			int lowerBound = Mathf.Min((int) scaledTime, lastIdx);
			int upperBound = Mathf.Min(lowerBound + 1, lastIdx);

			v1 = values[lowerBound];
			v2 = values[upperBound];

			tt = scaledTime - lowerBound;
		}
		
		public static float NormalizedIdx(int i, int length) => i / (float) (length);

		public static float PingPong(float normalizedTime) => Mathf.PingPong(normalizedTime, 1f);

		/// <summary>
		/// Ranges over 0..1 and starts at 0.5; with 2 swings, time 0.25 gives 0.5*(sin(π/2)+1) = 1.
		/// </summary>
		public static float Swing(float normalizedTime, int nSwingNumber) => 
			0.5f * (Mathf.Sin(nSwingNumber * normalizedTime * Mathf.PI) + 1);

		/// <summary>
		/// Time 0.6 with 3 repeats gives 1.8, wrapped to 0.8; PingPongRepeat below folds the same
		/// 1.8 back to 0.2.
		/// </summary>
		public static float Repeat(float normalizedTime, int nRepeat) => Mathf.Repeat(normalizedTime * nRepeat, 1f);

		public static float PingPongRepeat(float normalizedTime, int nRepeat) => Mathf.PingPong(normalizedTime * nRepeat, 1f);
	}
}
