using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ZenreLin.DataStructures
{
	/// <summary>
	/// Queue with dynamic allocation to avoid moving the head of the queue.
	/// </summary>
	public class DynamicQueue<T> where T : struct
	{
		/// <summary>
		/// Every slot from frontIdx onward is taken as holding a queued item.
		/// </summary>
		T[] items = Array.Empty<T>();
		public int numberOfItems = 0;
		int frontIdx = -1;
		int backIdx = 0;

		public int Capacity => items.Length;


		/// <summary>
		/// Adds at the back. When the back reaches the end of the array, the array grows; the
		/// front stays where it is.
		/// </summary>
		public void Enqueue(T item)
		{
			if (backIdx == items.Length)
				ResizeQueue(ref items, System.Math.Max(4, items.Length * 2));
			items[backIdx++] = item;
			if (frontIdx < 0) frontIdx = 0;
			++numberOfItems;
		}

		public T DeQueue()
		{
			// An empty queue (frontIdx is -1 until the first Enqueue) returns default(T) and
			// leaves the count unchanged.
			if (frontIdx < 0 || numberOfItems == 0) return default;
			--numberOfItems;
			var ret = items[frontIdx];
			{
				// The slot is cleared because the enumerator skips slots equal to default, so a
				// dequeued item no longer shows up.
				items[frontIdx] = default;
				++frontIdx;
			}
			return ret;
		}

		public void ResizeQueue(ref T[] array, int newSize)
		{
			var temp = new T[newSize];
			if (array != null)
			{
				for (var i = 0; i < newSize && i < array.Length; i++)
					temp[i] = array[i];
			}
			array = temp;
		}

		public Enumerator GetEnumerator() => new Enumerator(this);

		public struct Enumerator : IEnumerator<T>
		{
			readonly DynamicQueue<T> dynamicQueue;
			readonly int numberOfItems;
			int idx;

			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			internal Enumerator(DynamicQueue<T> dynamicQueue)
			{
				this.dynamicQueue = dynamicQueue;
				numberOfItems = dynamicQueue.numberOfItems;
				// Starts one before the front so that the first MoveNext lands on frontIdx.
				idx = dynamicQueue.frontIdx - 1;
			}

			public void Reset()
			{
				idx = dynamicQueue.frontIdx - 1;
			}

			object IEnumerator.Current => dynamicQueue.items[idx];
			public T Current => dynamicQueue.items[idx];

			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			public void Dispose()
			{
			}

			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			public bool MoveNext()
			{
					{
						if (idx - dynamicQueue.frontIdx + 1 >= numberOfItems || idx >= dynamicQueue.items.Length)
							return false;
						idx++;
						// Slots equal to default(T) count as empty and are skipped, so a stored
						// value equal to default is never yielded.
						while (dynamicQueue.items[idx].Equals(default))
						{
							idx++;
							if (idx >= dynamicQueue.items.Length)
								return false;
						}
					}

				return true;
			}
		}
	}
}
