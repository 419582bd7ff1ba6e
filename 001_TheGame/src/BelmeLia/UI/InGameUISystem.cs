using Pelnelin.SelsaNex.UI;
using Pelnelin.Ecs;
using Pelnelin.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace BelmeLia.UI
{
	/// <summary>
	/// Filters are readonly and never assigned here; the ECS world is expected to inject them.
	/// </summary>
	public class InGameUISystem : Pelnelin.Ecs.System
	{
		public override void Awake()
		{
		}

		public override void Update()
		{
		}

		private readonly Pelnelin.Ecs.Filter<PauseButtonComp> pauseClickedFilter;

		private readonly Pelnelin.Ecs.Filter<PauseButtonComp> pauseButtonFilter;

		private readonly Pelnelin.Ecs.Filter<TextComp> levelNoTextFilter;
	}
}
