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
	}
}
