using Pelnelin.SelsaNex.UI;
using Pelnelin.SelsaNex.UI.Events;
using Pelnelin.Ecs;
using Pelnelin.Extensions;
using BelmeLia.UI.MenuTagComponents;
using UnityEngine.SceneManagement;

namespace BelmeLia.UI.StartUI
{
	public class StartUISystem : Pelnelin.Ecs.System
	{
		public override void Awake()
		{
		}

		public override void Update()
		{
			using (this.continueButtonClicked.Iterator)
			{
				while (this.continueButtonClicked.Next())
				{
					Entity entity = this.continueButtonClicked.Current();
					// Advances to the next scene in build order; the start scene must sit directly
					// before the first playable one.
					int buildIndex = SceneManager.GetActiveScene().buildIndex;
					SceneManager.LoadScene(buildIndex + 1);
				}
			}
		}

		private readonly Pelnelin.Ecs.Filter continueButtonClicked;

		private readonly PrefabReferences prefabReferences;
	}
}
