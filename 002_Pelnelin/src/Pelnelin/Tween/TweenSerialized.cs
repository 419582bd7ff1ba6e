using Pelnelin.SelsaNex;
using Pelnelin.Ecs;

namespace Pelnelin.Tween {
    public class TweenSerialized : SerializedAction
    {
        public TimelineData[] timeLineDataList;

        /// <summary>
        /// Each timeline plays on the entity as the chain API would build it, with its own space,
        /// loop type and loop count, starting from the entity's pose.
        /// </summary>
        public override void Action(World world, Entity entity)
        {
            foreach (var timeLineData in timeLineDataList)
            {
                var factory = entity.Tween(timeLineData.isLocal, timeLineData.loopType, timeLineData.loopCount);
                foreach (var tweenData in timeLineData.tweens)
                    factory.AddTween(tweenData);
                factory.Start();
            }
        }
    }
}
