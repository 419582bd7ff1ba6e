/*
 * Plays a sequence of tweens with their durations on a transform, carrying leftover frame time
 * across step boundaries so short steps and zero-length callbacks are passed within one frame.
 * Update reads the pose in local or world space, runs forward or, on a ping-pong return, backward,
 * and writes the pose back; Apply lets each tween set only the parts it drives. Looping restarts
 * from the first step or turns direction, counting loopCounter down until it is spent and Done is
 * set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Pelnelin.Ecs;

namespace Pelnelin.Tween
{
	public class TimeLine
	{
		public enum LoopType { None, Loop, PingPong }

		public bool Done { get; private set; }
		public int currentIdx = 0;
		public float currentTime = 0.0f;

		public readonly List<ITween> tweens;
        /*
         * durations[i] is the duration for the ith tween.
         */
		public readonly List<float> durations; 
		public float totalDuration = 0;

        /*
         * Are the positional tweens local or global.
         */
        public readonly bool local=false;
        /*
         * How to do the tween LoopType.Loop or LoopType.Pingpong
         */
        public readonly LoopType loopType = LoopType.None;
        /*
         * How many times to loop. One time lool is means that  
         * the it will be played twice.
         */
        public int loopCounter = 0;

		bool reverse = false;

		public TimeLine(bool local, LoopType loopType, int loopCount)
		{
			tweens = new List<ITween>();
			durations = new List<float>();
			this.local = local;
			this.loopType = loopType;
			loopCounter = loopCount;
		}

		public void AddTween(ITween tween, float duration)
		{
			tweens.Add(tween);
			totalDuration += duration;
			durations.Add(duration);
		}

		public void Update(ref Entity entity, float deltaTime, Transform transform)
		{
            if (Done) return;

			Vector3 pos = transform.localPosition;
			Quaternion rot = transform.localRotation;
			Vector3 scale = transform.localScale;

			// Scale uses localScale in both branches, as Unity's world scale (lossyScale) is
			// read-only.
			if (local)
            {
                pos = transform.localPosition;
                rot = transform.localRotation;
                scale = transform.localScale;
            }else
            {
                pos = transform.position;
                rot = transform.rotation;
                scale = transform.localScale;
            }
			
			if (reverse)
				UpdateBackward(ref entity, deltaTime, ref pos, ref rot, ref scale);
			else
				UpdateForward(ref entity, deltaTime, ref pos, ref rot, ref scale);

			// Every part is written back; parts no tween set keep the values read above, so they
			// stay unchanged.
			if (local)
            {
                transform.localPosition = pos;
                transform.localRotation = rot;
            }else
            {
                transform.position = pos;
                transform.rotation = rot;
            }
			transform.localScale = scale;
		}

		private void UpdateForward(
			ref Entity entity, 
			float deltaTime, 
			ref Vector3 pos, 
			ref Quaternion rot, 
			ref Vector3 scale)
		{
			ITween currentTween = tweens[currentIdx];
			float currentDuration = durations[currentIdx];
			float tempCurrentTime = currentTime + deltaTime;

			// Each pass finishes the current step at its end pose, fires its callback if it has
			// one, and moves on with the leftover time: durations [1, 0, 2], currentTime 0.9 and
			// deltaTime 0.3 give 1.2, so step 0 ends, zero-length step 1 fires with 0.2 left, and
			// step 2 plays at 0.2/2 = 0.1.
			while(tempCurrentTime > currentDuration)
			{
				Apply(currentTween, 1.0f, ref pos, ref rot, ref scale);
				if (currentTween is ICallbackTween callbackTween)
					callbackTween.OnComplete(entity);

				currentIdx++;
				tempCurrentTime -= currentDuration;

				// Past the last step, any leftover time is dropped.
				if (currentIdx >= tweens.Count)
				{
		            // If no loop.
					if(loopCounter <= 0 || loopType == LoopType.None)
					{
						Done = true;
					}
		            else
		            {
		                loopCounter--;
		                if (loopType == LoopType.PingPong)
		                {
		                    reverse = !reverse;
		                    // The backward run starts at the end of the last step, whose duration
		                    // is still in currentDuration.
		                    currentIdx = tweens.Count - 1;
		                    currentTime = currentDuration;
		                }
		                else
		                {
		                    // The next frame resumes at the start of the first step.
		                    currentIdx = 0;
		                    currentTime = 0;
		                }
		            }
					return;
				}

				currentTween = tweens[currentIdx];
				currentDuration = durations[currentIdx];
			}
			currentTime = tempCurrentTime;

			float normalizedTime = currentTime / currentDuration;
			Apply(currentTween, normalizedTime, ref pos, ref rot, ref scale);
		}

		private void UpdateBackward(
			ref Entity entity,
			float deltaTime,
			ref Vector3 pos,
			ref Quaternion rot,
			ref Vector3 scale)
		{
			ITween currentTween = tweens[currentIdx];
			float currentDuration = durations[currentIdx];
			float tempCurrentTime = currentTime - deltaTime;

			while (tempCurrentTime < 0)
			{
				// Going backward, a step ends at its start pose, and no callbacks fire in this
				// direction.
				Apply(currentTween, 0.0f, ref pos, ref rot, ref scale);
				currentIdx--;

				// Reaching the front ends the timeline, unless loops remain: then it plays forward
				// again on the next frame.
				if (currentIdx < 0)
				{
					if (loopCounter <= 0)
					{
						Done = true;
						return;
					}
					loopCounter--;
					reverse = false;
					currentIdx = 0;
					currentTime = 0;
					return;
				}

				currentTween = tweens[currentIdx];
				currentDuration = durations[currentIdx];
				// Negative leftover is taken from the end of the previous step: at 0.1 into a step
				// with deltaTime 0.3, -0.2 plus a previous duration of 2 gives 1.8.
				tempCurrentTime += currentDuration;
			}
			currentTime = tempCurrentTime;

			float normalizedTime = currentTime / currentDuration;
			Apply(currentTween, normalizedTime, ref pos, ref rot, ref scale);
		}

		/// <summary>
		/// Sets what the tween drives; one that drives several parts (a path with its rotation)
		/// sets each of them.
		/// </summary>
		internal static void Apply(ITween tween, float normalizedTime, ref Vector3 pos, ref Quaternion rot, ref Vector3 scale)
		{
			if (tween is IPositionTween positionTween)
				pos = positionTween.Update(normalizedTime);
			if (tween is IRotationTween rotationTween)
				rot = rotationTween.Update(normalizedTime);
			if (tween is IScaleTween scaleTween)
				scale = scaleTween.Update(normalizedTime);
		}
	}
}
