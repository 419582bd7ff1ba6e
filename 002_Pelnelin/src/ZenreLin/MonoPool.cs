using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ZenreLin
{
	namespace DataStructures
	{
		/// <summary>
		/// Reuses T components on prefab instances. Views that are handed out are tracked so that
		/// ResetViews can return all of them.
		/// </summary>
		public class MonoPool<T> where T : Component
		{
			private readonly GameObject prefab;
			private readonly Transform container;
			private readonly List<T> availableCubeViews;
			private readonly List<T> unavailableCubeViews;

			/// <summary>New views are instances of prefab, made under container.</summary>
			public MonoPool(GameObject prefab, Transform container)
			{
				this.prefab = prefab;
				this.container = container;
				availableCubeViews = new List<T>();
				unavailableCubeViews = new List<T>();
			}


			public T GetView()
			{
				T view;
				var index = availableCubeViews.Count - 1;
				if (index < 0)
				{
					// With nothing pooled, a new instance is made under the container.
					// GetComponent returns null if the prefab has no T.
					var obj = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity, container);
					view = obj.GetComponent<T>();
				}
				else
				{
					view = availableCubeViews[index];
					availableCubeViews.RemoveAt(index);
				}

				unavailableCubeViews.Add(view);

				return view;
			}

			public void ReleaseView(T view)
			{
				availableCubeViews.Add(view);
				unavailableCubeViews.Remove(view);
				// Released views stay active and are parked at the container's position.
				view.transform.position = container.transform.position;
			}

			public void ResetViews()
			{
				while (unavailableCubeViews.Count > 0)
					ReleaseView(unavailableCubeViews[0]);
			}
		}
	}
}
