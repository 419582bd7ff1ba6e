/*
 * Holds one level scene's path in a serialized field hidden from the inspector; the property and
 * the implicit string conversion both return it.
 */
using System;
using ZenreLin;
using UnityEngine;

namespace BelmeLia
{
	[Serializable]
	public class LevelScene : ISerializationCallbackReceiver
	{
		/// <summary>
		/// Converting a null LevelScene throws, since the path is read through it.
		/// </summary>
		public static implicit operator string(LevelScene levelScene)
		{
			return levelScene.ScenePath;
		}

		public string ScenePath
		{
			get
			{
				return this.scenePath;
			}
			set
			{
				this.scenePath = value;
			}
		}

		public void OnBeforeSerialize()
		{
		}

		public void OnAfterDeserialize()
		{
		}

		#pragma warning disable 0169, 0414, 0649
		[SerializeField]
		[HideInInspector]
		private string scenePath;
        #pragma warning restore 0169, 0414, 0649
	}
}
