using Pelnelin.SelsaNex;
using UnityEngine;
using Pelnelin.Ecs.UnityIntegration;
using Pelnelin.Ecs;

namespace Pelnelin.Tween {
    public class TweenSerialized : SerializedAction
    {
        public TimelineData[] timeLineDataList;

        /// <summary>
        /// The sequence starts from a zero position and unit scale, so position and scale steps are
        /// relative to those values. Only the rotation comes from this transform.
        /// </summary>
        public override void Action(World world, Entity entity)
        {
            ITween tween = Easing.Concatenate(timeLineDataList, new Vector3(0, 0, 0),
                new Vector3(1, 1, 1), transform.rotation);
            entity.Set(new AnimatorData.Tween(tween));
        }
    }
}
