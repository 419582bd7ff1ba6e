/*
 * Reuses instances of one prefab. GetView reactivates the most recently released view, or
 * instantiates a new one under the container when none is free, and records it as in use.
 * ReleaseView deactivates a view, moves it to the container's position and marks it free.
 */
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ZenreLin
{
	namespace DataStructures
	{
		public class GameObjectPool
		{
			private readonly GameObject prefab;
			private readonly Transform container;
			private readonly List<GameObject> availableViews;
			private readonly List<GameObject> unavailableViews;

			/// <summary>New views are instances of prefab, made under container.</summary>
			public GameObjectPool(GameObject prefab, Transform container)
			{
				this.prefab = prefab;
				this.container = container;
				availableViews = new List<GameObject>();
				unavailableViews = new List<GameObject>();
			}

			public GameObject GetView()
			{
				GameObject view;
				// Taking from the end of the list makes removal cheap; an index of -1 means no
				// view is free.
				var index = availableViews.Count - 1;
				if (index < 0)
				{
					view = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity, container);
				}
				else
				{
					view = availableViews[index];
					availableViews.RemoveAt(index);
					view.SetActive(true);
				}

				unavailableViews.Add(view);

				return view;
			}

			public void ReleaseView(GameObject view)
			{
				view.SetActive(false);
				availableViews.Add(view);
				unavailableViews.Remove(view);
				view.transform.position = container.transform.position;
			}

			public void ResetViews()
			{
				// Each ReleaseView removes the first in-use entry, so the loop ends once every
				// view is released.
				while (unavailableViews.Count > 0)
					ReleaseView(unavailableViews[0]);
			}
		}
	}
}
