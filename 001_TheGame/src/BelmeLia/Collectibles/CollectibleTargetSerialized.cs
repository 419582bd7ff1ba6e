/*
 * Marks a serialized object with a tag id hashed from a fixed string.
 */
using Pelnelin.SelsaNex;
using UnityEngine;

namespace BelmeLia.Collectibles
{
	public class CollectibleTargetSerialized : SerializedTag
	{
		public override int GetTagId()
		{
			return "CollectibleTargetComponent".GetHashCode();
		}
	}
}
