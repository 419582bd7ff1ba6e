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
			private readonly List<GameObject> availableCubeViews;
			private readonly List<GameObject> unavailableCubeViews;

			/// <summary>New views are instances of prefab, made under container.</summary>
			public GameObjectPool(GameObject prefab, Transform container)
			{
				this.prefab = prefab;
				this.container = container;
				availableCubeViews = new List<GameObject>();
				unavailableCubeViews = new List<GameObject>();
			}

			public GameObject GetView()
			{
				GameObject view;
				var index = availableCubeViews.Count - 1;
				if (index < 0)
				{
					// A new instance comes back in whatever active state the prefab has.
					var obj = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity, container);
					view = obj.gameObject;
				}
				else
				{
					view = availableCubeViews[index];
					availableCubeViews.RemoveAt(index);
					// Pooled objects were deactivated on release, so they are turned back on
					// before reuse.
					view.SetActive(true);
				}

				unavailableCubeViews.Add(view);

				return view;
			}

			public void ReleaseView(GameObject view)
			{
				view.SetActive(false);
				availableCubeViews.Add(view);
				unavailableCubeViews.Remove(view);
				view.transform.position = container.transform.position;
			}

			public void ResetViews()
			{
				// Each ReleaseView call removes its view from this list, so the loop ends once
				// every view has been returned.
				while (unavailableCubeViews.Count > 0)
					ReleaseView(unavailableCubeViews[0]);
			}
		}
	}
}
