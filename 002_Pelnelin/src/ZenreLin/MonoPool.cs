/*
 * Pools a component T on instances of one prefab, as GameObjectPool does, but never changes active
 * state. GetView reuses the last released component or instantiates the prefab under the container
 * and takes its T. ReleaseView marks the view free and moves it to the container's position.
 */
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ZenreLin
{
	namespace DataStructures
	{
		public class MonoPool<T> where T : Component
		{
			private readonly GameObject prefab;
			private readonly Transform container;
			private readonly List<T> availableViews;
			private readonly List<T> unavailableViews;

			/// <summary>New views are instances of prefab, made under container.</summary>
			public MonoPool(GameObject prefab, Transform container)
			{
				this.prefab = prefab;
				this.container = container;
				availableViews = new List<T>();
				unavailableViews = new List<T>();
			}


			public T GetView()
			{
				T view;
				var index = availableViews.Count - 1;
				if (index < 0)
				{
					var obj = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity, container);
					view = obj.GetComponent<T>();
				}
				else
				{
					view = availableViews[index];
					availableViews.RemoveAt(index);
				}

				unavailableViews.Add(view);

				return view;
			}

			public void ReleaseView(T view)
			{
				// The view's active state is left as it was; only its position changes.
				availableViews.Add(view);
				unavailableViews.Remove(view);
				view.transform.position = container.transform.position;
			}

			public void ResetViews()
			{
				// Each call removes the first in-use entry, so the loop ends when none are left.
				while (unavailableViews.Count > 0)
					ReleaseView(unavailableViews[0]);
			}
		}
	}
}
