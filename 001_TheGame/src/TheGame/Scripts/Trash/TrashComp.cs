using Pelnelin.Ecs;
using UnityEngine;

namespace TheGame.Scripts.Trash
{
	/// <summary>
	/// Serializable drop target for discarded items.
	/// </summary>
	[System.Serializable]
	public struct TrashComp : IComponent
	{
		public Transform targetPos;

		/// <summary>Time left of the lid's throw-away animation; the trash is paid for when it runs out.</summary>
		[System.NonSerialized] public float animationSeconds;
	}

	public class TrashSerialized : Pelnelin.SelsaNex.SerializedComponent<TrashComp>
	{
		/// <summary>No throw is under way at the start.</summary>
		public override object GetComponentData(Pelnelin.Ecs.World world) => new TrashComp { targetPos = serializedData.targetPos, animationSeconds = float.MaxValue };
	}
}
