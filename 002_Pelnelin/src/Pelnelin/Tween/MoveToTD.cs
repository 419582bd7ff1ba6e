/*
 * Serialized absolute move: GetTween heads from the current position to targetPos with the chosen
 * easing and ignores scale and rotation.
 */
using System;
using UnityEngine;

namespace Pelnelin.Tween {
	[Serializable]
	public class MoveToTD : TweenData {
		public Vector3 targetPos;
		public Easing.EaseEnum easingFunction;

		public override ITween GetTween(Vector3 currentPos, Vector3 currentScale,Quaternion currentRot)
		{
			return PositionTween.MoveTo(currentPos, targetPos,Easing.GetEasingFunction(easingFunction));
		}
	}
}
