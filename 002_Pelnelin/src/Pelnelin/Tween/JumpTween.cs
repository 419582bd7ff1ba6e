/*
 * Moves a position in two straight legs, from the start to an apex at the midpoint plus the jump
 * vector, then down to the end.
 */
using UnityEngine;

namespace Pelnelin.Tween
{
	public class JumpTween : ITween, IPositionTween
	{
		private Vector3 startPos, endPos;

		private Vector3 jumpMovement;

		public static JumpTween JumpTo(Vector3 currentPos, Vector3 targetPos, Vector3 jumpMovement)
		{
            JumpTween jumpTo = new JumpTween
            {
                startPos = currentPos,
                endPos = targetPos,
                jumpMovement = jumpMovement
            };

            return jumpTo;
		}

		public static JumpTween Jump(Vector3 currentPos, Vector3 jumpMovement)
		{
            JumpTween jump = new JumpTween
            {
                startPos = currentPos,
                endPos = currentPos + jumpMovement,
                jumpMovement = jumpMovement
            };


            return jump;
		}

		public Vector3 Update(float nTime)
		{
			var middlePos = (endPos + startPos) / 2;
			var jumpMoveToCalculate = jumpMovement + middlePos;
			Interpolations.Sample(new Vector3[3] { startPos, jumpMoveToCalculate, endPos }, nTime, out Vector3 v1, out Vector3 v2, out float t);
			return Interpolations.Interpolate(v1, v2, t, nt => nt);
        }
	}
}
