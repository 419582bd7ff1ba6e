/*
 * Holds an entity's running timelines and can end them all at once.
 */
using System.Collections.Generic;
using UnityEngine;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex.Components;

namespace Pelnelin.Tween
{
	public struct TweenComp : IComponent
	{
		public List<TimeLine> timeLines;

		public void ForceComplete(Entity entity)
		{
			for (int j = timeLines.Count - 1; j >= 0; j--)
			{
				TimeLine timeLine = timeLines[j];
				// From the current step on, fires each pending callback; motion steps are skipped,
				// leaving the pose as it is.
				for (int i = timeLine.currentIdx; i < timeLine.tweens.Count; i++)
				{
					ITween tween = timeLine.tweens[i];

					if (tween is ICallbackTween callbackTween)
						callbackTween.OnComplete(entity);
				}
				timeLines.RemoveAt(j);
			}
			entity.DelComponent<TweenComp>();
		}
	}
}
