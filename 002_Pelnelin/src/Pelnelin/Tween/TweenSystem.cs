/*
 * Advances the entities matched by transform and tween components by one frame, updating their
 * timelines in list order and dropping finished ones.
 */
using Pelnelin.Ecs;
using Pelnelin.SelsaNex.Components;

namespace Pelnelin.Tween
{
	public class TweenSystem : Ecs.System
	{
		private readonly Filter<TransformComp, TweenComp> tweenFilter;

		public override void Update()
		{
			tweenFilter.ForEach(UpdateTween);
		}

		private void UpdateTween(
			Entity entity,
			ref TransformComp transformComp,
			ref TweenComp tweenComp)
		{
			float deltaTime = World.DeltaTime;

			var timeLines = tweenComp.timeLines;
			if(timeLines == null)
			{
				entity.DelComponent<TweenComp>();
				return;
            }

            var transform = transformComp.transform;

            // Count is taken once, so timelines appended during the pass first run next frame;
            // each removal lowers it and steps i back.
            int count = tweenComp.timeLines.Count;
			for (int i = 0; i < count; i++)
            {
                var timeLine = tweenComp.timeLines[i];
                if (timeLine == null)
                {
                    timeLines.RemoveAt(i);
                    i--;
                    count--;
                    continue;
                }

                // Each timeline reads the transform fresh, so a later one keeps what an earlier
                // one wrote this frame for parts it does not drive.
                timeLine.Update(ref entity, deltaTime, transform);

			    if (timeLine.Done)
			    {
                    timeLines.RemoveAt(i);
                    i--;
					count--;
			    }
            }
			

			if (tweenComp.timeLines.Count==0)
				entity.DelComponent<TweenComp>();
		}
	}
}
