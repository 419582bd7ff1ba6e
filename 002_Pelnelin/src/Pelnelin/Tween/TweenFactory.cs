using System;
using System.Collections.Generic;
using UnityEngine;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;
using static Pelnelin.Tween.Easing;

namespace Pelnelin.Tween
{
	public partial class TweenFactory
	{
		/// <summary>
		/// Shared factory handed out while `free` is true, to avoid allocating. `free` is static,
		/// so only one chain at a time can hold it.
		/// </summary>
		private static readonly TweenFactory instance = new TweenFactory();
		private static bool free = true;
		private readonly List<TimeLine> timeLines = new List<TimeLine>();
		
		private Entity entity;
		private Vector3 currentPos;
		private Vector3 currentScale;
		private Quaternion currentRot;

		public static TweenFactory GetTweenFactory(Entity entity, bool isLocal, TimeLine.LoopType loopType, int loopCount)
		{
            // Entities already tweening always get a fresh factory, since a chain may be built
            // from one of their running callbacks.
            if (entity.HasComponent<TweenComp>())
            {
				TweenFactory newFactory = new TweenFactory();
				newFactory.Setup(entity, isLocal, loopType, loopCount);
				return newFactory;
			}
			TweenFactory factory;
			if(free)
			{
				free = false;
				factory = instance;
                factory.Setup(entity, isLocal, loopType, loopCount);
				return factory;
			}
			factory = new TweenFactory();
			factory.Setup(entity, isLocal, loopType, loopCount);
			return factory;
		}

		/// <summary>
		/// Start values come from the transform in the space `isLocal` says (scale is always
		/// local), as the timeline reads them. Relative moves build on these cached values rather
		/// than on the live transform.
		/// </summary>
		private void Setup(Entity e, bool local, TimeLine.LoopType loopType, int loopCount)
		{
			entity = e;
			var transform = entity.GetComponent<TransformComp>().transform;
			currentPos = local ? transform.localPosition : transform.position;
			currentRot = local ? transform.localRotation : transform.rotation;
			currentScale = transform.localScale;
			
			var timeline = new TimeLine(local, loopType, loopCount);

			timeLines.Add(timeline);
		}
		/// <summary>
		/// Starts another timeline that plays alongside the previous ones on the same entity.
		/// </summary>
		public TweenFactory And(
			bool isLocal = false, 
			TimeLine.LoopType loopType = TimeLine.LoopType.None, 
			int loopCount = 0
		)
		{
			// The new timeline joins this factory, so Start hands it over with the others; it starts
			// from the entity's present pose.
			Setup(entity, isLocal, loopType, loopCount);
			return this;
		}

		public TweenFactory AddTween(ITween tween, float duration)
        {
			timeLines[timeLines.Count - 1].AddTween(tween, duration);
            return this;
		}

		/// <summary>
		/// Adds an inspector step, made from the pose the chain has reached; the chain then goes on
		/// from where the step ends.
		/// </summary>
		public TweenFactory AddTween(TweenData data)
		{
			var tween = data.GetTween(currentPos, currentScale, currentRot);
			AddTween(tween, data.duration);
			TimeLine.Apply(tween, 1f, ref currentPos, ref currentRot, ref currentScale);
			return this;
		}

        /// <summary>
        /// Moves the built timelines onto the component, creating it if needed. The factory's list
        /// is cleared so that it can be reused, and the shared instance, if this is it, is released.
        /// </summary>
        public void Start()
        {
			ref TweenComp tc = ref entity.HasComponent<TweenComp>()
				? ref entity.GetComponent<TweenComp>()
				: ref entity.AddComponent<TweenComp>();

			if (tc.timeLines == null)
				tc.timeLines = new List<TimeLine>(timeLines);
			else
				tc.timeLines.AddRange(timeLines);

			timeLines.Clear();
			
			if(this == instance)
				free = true;
		}

		public TweenFactory Move(float duration, Vector3 movement, EasingFunction easingFunction)
		{
			var move = PositionTween.Move(currentPos, movement, easingFunction);
			AddTween(move, duration);
			// Later steps in the chain start from where this move ends. PunchMove and Shake leave
			// it unchanged because they return to the start.
			currentPos += movement;
			return this;
		}
		
		public TweenFactory MoveTo(float duration, Vector3 targetPos, EasingFunction easingFunction)
		{		
			var move =  PositionTween.MoveTo(currentPos, targetPos, easingFunction);
			AddTween(move, duration);
			currentPos = targetPos;
			return this;
		}

		public TweenFactory PunchMove(float duration, Vector3 movement, EasingFunction easingFunction)
		{
			var move = PunchMoveTween.PunchMove(currentPos, movement, easingFunction);
			AddTween(move, duration);
			return this;
		}
		
		public TweenFactory ShakePosition(float duration, float minDistance, float maxDistance, int nSamples = 5)
		{
			var shake = ShakePosTween.Shake(currentPos, minDistance, maxDistance, nSamples);
			AddTween(shake, duration);
			return this;
		}

		public TweenFactory Rotate(float duration, Quaternion deltaRot, EasingFunction easingFunction)
		{
			var rotate = RotationTween.Rotate(currentRot, deltaRot, easingFunction);
			AddTween(rotate, duration);
			// Post-multiplication applies deltaRot in the entity's own frame.
			currentRot *= deltaRot;
			return this;
		}

		public TweenFactory Rotate(float duration, float angle, Vector3 axis, EasingFunction easingFunction)
		{
			var rotation = Quaternion.AngleAxis(angle, axis);
			return Rotate(duration, rotation, easingFunction);
		}
		
		public TweenFactory RotateTo(float duration, Quaternion targetRotation, EasingFunction easingFunction)
		{
			var rotateTo = RotationTween.RotateTo(currentRot, targetRotation, easingFunction);
			AddTween(rotateTo, duration);
			currentRot = targetRotation;
			return this;
		}

		public TweenFactory Scale(float duration, Vector3 scaleAmount, EasingFunction easingFunction)
		{
			var scale = ScaleTween.Scale(currentScale, scaleAmount, easingFunction);
			AddTween(scale, duration);
			// ScaleTween.Scale ends at the given amount, so later steps start from it.
			currentScale = scaleAmount;
			return this;
		}
		
		public TweenFactory ScaleTo(float duration, Vector3 targetScale, EasingFunction easingFunction)
		{
			var scale = ScaleTween.ScaleTo(currentScale, targetScale, easingFunction);
			AddTween(scale, duration);
			currentScale = targetScale;
			return this;
		}

		public TweenFactory PunchScale(float duration, Vector3 scaleAmount, EasingFunction easingFunction)
		{
			var punchScale = PunchScaleTween.PunchScale(currentScale, scaleAmount, easingFunction);
			AddTween(punchScale, duration);
			return this;
		}

		public TweenFactory ShakeScale(float duration, float minScaleDif, float maxScaleDif, int nSamples = 5)
		{
			var shakeScale = ShakeScaleTween.Shake(currentScale, minScaleDif, maxScaleDif, nSamples);
			AddTween(shakeScale, duration);
			return this;
		}

		public TweenFactory ShakeRotation(float duration, Quaternion amount, int numberOfShakes)
		{
			// The shake swings around the current rotation.
			var shake = ShakeRotationTween.Swing(currentRot, amount, numberOfShakes);
			AddTween(shake, duration);
			return this;
		}

		public TweenFactory Swing(float duration, Quaternion amount, EasingFunction easingFunction = null)
		{
			var swing = SwingTween.Swing(currentRot, amount, easingFunction);
			AddTween(swing, duration);
			return this;
		}

		public TweenFactory Jump(float duration, Vector3 jumpMovement)
		{
            var jump = JumpTween.Jump(currentPos, jumpMovement);
            AddTween(jump, duration);
			currentPos += jumpMovement;

			return this;
		}

		public TweenFactory JumpTo(float duration, Vector3 endPos, Vector3 jumpMovement)
		{
			// The apex is jumpMovement above the midpoint of the way to endPos.
			var jumpTo = JumpTween.JumpTo(currentPos, endPos, jumpMovement);
			AddTween(jumpTo, duration);
			currentPos = endPos;

			return this;
		}
		
		public TweenFactory AddCallback(Action<Entity> action)
		{
			var callback = new CallBackTween(action);
			AddTween(callback, 0.0f);

			return this;
		}
		
		public TweenFactory AddCallback(Action action)
		{
			var callback = new EmptyCallbackTween(action);
			AddTween(callback, 0.0f);

			return this;
		}
		
		public TweenFactory DestroyEntity()
		{
			var destroyCallback = DestroyEntityTween.Instance();
			AddTween(destroyCallback, 0.0f);
			return this;
		}

		/// <summary>
		/// Clears the entity references on the GameObjectEntity components under the transform
		/// before the unbind, so that those GameObjects no longer point at the entity.
		/// </summary>
		public TweenFactory UnbindEntity()
		{
			var unbindCallback = UnbindEntityTween.Instance();
			AddCallback((e) =>
			{
                foreach (var entityRefGO in e.GetComponent<Pelnelin.SelsaNex.Components.TransformComp>().transform.GetComponentsInChildren<GameObjectEntity>())
                    entityRefGO.Unbind();
            });
			AddTween(unbindCallback, 0.0f);
			return this;
		}

		public TweenFactory Wait(float duration)
			=> AddTween(WaitTween.Instance(), duration);

		public TweenFactory FollowPath(float duration, IList<Vector3> path, EasingFunction easing)
		{
			var followpath = FollowPathTween.FollowPath(path, easing);
			AddTween(followpath, duration);
			return this;
		}

		public TweenFactory FollowPathAndRotate(
			float duration, 
			IList<Vector3> path, 
			Vector3 localUpVector, 
			EasingFunction easing)
		{
			var followPath = FollowAndRotatePathTween.FollowPathAndRotate(localUpVector, path, easing);
			AddTween(followPath, duration);
			return this;
		}

		public TweenFactory FollowBezierPath(float duration, IList<Vector3> points, EasingFunction easing)
		{
			var followBezierPath = BezierTween.FollowBezierPath(new List<Vector3>(points).ToArray(), easing);
			AddTween(followBezierPath, duration);
			return this;
		}

		public TweenFactory FollowBezierPath(float duration, Vector3[] points, EasingFunction easing) =>
			FollowBezierPath(duration, (IList<Vector3>) points, easing);

		public TweenFactory FollowBezierPath(
			float duration, 
			Vector3 p0, 
			Vector3 p1, 
			Vector3 p2, 
			Vector3 p3, 
			EasingFunction easing)
		{
			var followBezierPath = BezierTween.FollowBezierPath(p0, p1, p2, p3, easing);
			AddTween(followBezierPath, duration);
			return this;
		}
	}
}
