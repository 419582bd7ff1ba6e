using UnityEngine;
using UnityEngine.Assertions;
using Pelnelin.Ecs;
using ZenreLin.Debug;
using Pelnelin.SelsaNex;

namespace Pelnelin.Tween
{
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
