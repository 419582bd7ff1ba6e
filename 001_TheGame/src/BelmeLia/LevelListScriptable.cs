/*
 * An asset holding the ordered level scenes that CustomSceneManager reads, each entry labelled by
 * its path.
 */
using UnityEngine;

namespace BelmeLia
{
	[CreateAssetMenu]
	public class LevelListScriptable : ScriptableObject
	{
		private string ListElementLabelName(LevelScene levelScene)
		{
			return levelScene.ScenePath;
		}

		public LevelScene[] levels;
	}
}
