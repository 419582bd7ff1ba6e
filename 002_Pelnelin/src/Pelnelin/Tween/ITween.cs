using UnityEngine;
using UnityEngine.Assertions;
using Pelnelin.Ecs;

namespace Pelnelin.Tween
{
    /// <summary>
    /// A step of a timeline. What it drives depends on the other interfaces it has: position,
    /// rotation, scale or a callback; one with none only takes up time.
    /// </summary>
    public interface ITween
    {
    }

    public interface IPositionTween
    {
        Vector3 Update(float nTime);
    }

    public interface IRotationTween
    {
        Quaternion Update(float nTime);
    }

    public interface IScaleTween
    {
        /// <summary>
        /// Maps nTime to a scale vector; nothing here limits the range of nTime.
        /// </summary>
        Vector3 Update(float nTime);
    }


    public interface ICallbackTween
    {
        void OnComplete(Entity entity);
    }
}
