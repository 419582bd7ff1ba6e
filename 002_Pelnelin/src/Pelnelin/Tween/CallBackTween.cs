/*
 * Motionless tween steps that act only when a timeline passes them: one calls an action with the
 * entity, one calls an action without it, and one destroys the entity through its world.
 */
using System;
using Pelnelin.Ecs;

namespace Pelnelin.Tween
{
	public class CallBackTween : ITween, ICallbackTween
	{
		private readonly Action<Entity> onComplete;

		public CallBackTween(Action<Entity> onComplete)
		{
			this.onComplete = onComplete;
		}
		
		public void OnComplete(Entity entity) => onComplete(entity);
	}

	public class EmptyCallbackTween : ITween, ICallbackTween
	{
		private readonly Action onComplete;

		public EmptyCallbackTween(Action onComplete)
		{
			this.onComplete = onComplete;
		}
		
		public void OnComplete(Entity entity) => onComplete();
	}

	public class DestroyEntityTween : ITween, ICallbackTween
	{
		/// <summary>
		/// Holds no state, so one shared instance serves all timelines.
		/// </summary>
		private static readonly DestroyEntityTween t = new DestroyEntityTween();
		
		public static DestroyEntityTween Instance() => t;
		
		public void OnComplete(Entity entity) => entity.world.DestroyEntity(entity);
	}
}
