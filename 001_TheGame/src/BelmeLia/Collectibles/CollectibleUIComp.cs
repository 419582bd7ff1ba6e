/*
 * Defines the ECS component for an on-screen collectible counter and its Inspector wrapper.
 */
using System;
using ZenreLin.Utils;
using Pelnelin.Ecs;
using UnityEngine;
using UnityEngine.UI;

namespace BelmeLia.Collectibles
{
	[Serializable]
	public struct CollectibleUIComp : IComponent
	{
		public RectTransform collectibleIconRectTransform;
		public RectTransform textRectTransform;
		public Text collectibleText;
		public float scaleEffectDuration;

		/// <summary>
		/// NonSerialized keeps the running count and timer out of saved data, so both start at
		/// their defaults, with a count of zero.
		/// </summary>
		[NonSerialized]
		public int nCurrentCollected;
		[NonSerialized]
		public Timer scaleEffectTimer;
	}

	/// <summary>Makes its entity an on-screen collectible counter, as set in the Inspector.</summary>
	public class CollectibleUISerialized : Pelnelin.SelsaNex.SerializedComponent<CollectibleUIComp>
	{
	}
}
