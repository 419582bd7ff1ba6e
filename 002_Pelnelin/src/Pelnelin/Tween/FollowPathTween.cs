/*
 * Moves along a list of points in straight segments after easing the progress; every segment gets
 * an equal share of the time, whatever its length.
 */
using System.Collections.Generic;
using System.Linq;
using static Pelnelin.Tween.Easing;
using UnityEngine;

namespace Pelnelin.Tween
{
	public class FollowPathTween : ITween, IPositionTween
	{
		private IList<Vector3> pathList;
		private EasingFunction easingFunction;
		
		private float totalDistance;

		public static FollowPathTween FollowPath(IList<Vector3> path, EasingFunction easingFunction)
		{
			var tween = new FollowPathTween();
			tween.pathList = path;
			tween.easingFunction = easingFunction;

			for (int i = 0; i < path.Count-1; i++)
				tween.totalDistance += Vector3.Distance(path[i], path[i + 1]);

			return tween;
		}

		public Vector3 Update(float nTime)
		{
			// Sample clamps the eased time to 0..1, so with three points an eased 0.75 scales to
			// 1.5, halfway from point 1 to point 2.
			Interpolations.Sample(pathList.ToArray(), easingFunction(nTime), out Vector3 v1, out Vector3 v2, out float t);
			return Interpolations.Interpolate(v1, v2, t, nt => nt);
		}
	}
}
