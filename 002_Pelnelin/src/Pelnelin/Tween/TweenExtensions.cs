/*
 * Entry points on entities and GameObjects: Tween opens a chain through TweenFactory, and
 * TweenRemove ends an entity's tweens, running or dropping their pending callbacks.
 */
using UnityEngine;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;

namespace Pelnelin.Tween
{
	public static class TweenExtensions
	{
		public static TweenFactory Tween(
			this Entity entity, 
			bool isLocal=false, 
			TimeLine.LoopType loopType = TimeLine.LoopType.None, 
			int loopCount=0)
		{
			return TweenFactory.GetTweenFactory(entity, isLocal, loopType, loopCount);
		}

		/// <summary>
		/// Needs a GameObjectEntity on the GameObject, made an entity of `world`.
		/// </summary>
		public static TweenFactory Tween(this GameObject gameObject, World world, bool isLocal=false)
		{
			// Looks up the entity bound to the GameObject; the loop type stays at its default,
			// None.
			var entity = gameObject.GetComponent<GameObjectEntity>().Entity;
			return entity.Tween(isLocal);
		}

		public static void TweenRemove(this Entity entity, bool forceComplete=true)
		{
			if (entity == Entity.Null)
				return;

			if(entity.HasComponent<TweenComp>())
			{
				// Without force-complete the component is removed and no pending callback runs.
				if (forceComplete)
					entity.GetComponent<TweenComp>().ForceComplete(entity);
				else
					entity.DelComponent<TweenComp>();
			}
		}
	}
}
