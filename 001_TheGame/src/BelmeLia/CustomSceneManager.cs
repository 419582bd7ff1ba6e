using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BelmeLia
{
	public static partial class CustomSceneManager
	{
		public static int CurrentLevel
		{
			get
			{
				return CustomSceneManager.currentLevel;
			}
		}

		private static int LastUnlockedLevel
		{
			get
			{
				int level;
				try
				{
					// Stored as a 1-based level number; 0 means nothing unlocked yet.
					level = PlayerPrefs.GetInt("ILevelManager._lastUnlockedLevel_1_1", 0);
				}
				catch
				{
					level = 0;
				}
				return level;
			}
			set
			{
				PlayerPrefs.SetInt("ILevelManager._lastUnlockedLevel_1_1", value);
				PlayerPrefs.Save();
			}
		}

		private static LevelListScriptable LoadLevelList()
		{
			LevelListScriptable[] array = Resources.LoadAll<LevelListScriptable>("");
			// Exactly one level list asset must exist under Resources; zero or several throw.
			if (array == null || array.Length != 1)
			{
				throw new Exception();
			}
			return array[0];
		}

		public static void LevelComplete()
		{
			int lastUnlockedLevel = CustomSceneManager.LastUnlockedLevel;
			int currentLevel = CustomSceneManager.currentLevel;
			// Only raises the unlock, never lowers it; replaying an earlier level leaves it
			// unchanged.
			if (lastUnlockedLevel < currentLevel + 1)
			{
				int num = currentLevel + 1;
				// num is saved only if it appears as a value in randomLevels, so a level number
				// missing from that list is never unlocked.
				foreach (int level in CustomSceneManager.randomLevels)
				{
					if (level == num)
					{
						CustomSceneManager.LastUnlockedLevel = num;
					}
				}
			}
		}

		public static void LoadNextLevel()
		{
			// Indexes randomLevels with currentLevel + 1 and passes the stored value to
			// LoadLevelScene, which subtracts 1 again.
			int num = CustomSceneManager.currentLevel + 1;
			// Wraps to index 0 past the end, so the sequence loops after the last level.
			if (num >= CustomSceneManager.randomLevels.Count)
			{
				num = 0;
			}
			int num2 = CustomSceneManager.randomLevels[num];
			CustomSceneManager.LoadLevelScene(num2);
		}

		public static void RestartLevel()
		{
			int buildIndex = SceneManager.GetActiveScene().buildIndex;
			SceneManager.LoadScene(buildIndex, LoadSceneMode.Single);
		}

		public static void LoadLastUnlockedLevel()
		{
			// With the default 0, LoadLevelScene indexes -1 and throws.
			int lastUnlockedLevel = CustomSceneManager.LastUnlockedLevel;
			CustomSceneManager.LoadLevelScene(lastUnlockedLevel);
		}

		private static void EditorFixCurrentLevel()
		{
		}

		public static void LoadLevelScene(int levelNo)
		{
			// levelNo is 1-based; e.g. levelNo 3 loads scene "Level " + randomLevels[2].
			int num = levelNo - 1;
			int num2 = CustomSceneManager.randomLevels[num];
			CustomSceneManager.LoadScene("Level " + num2);
			// Set after the load is started, since the scene itself loads asynchronously.
			CustomSceneManager.currentLevel = levelNo;
		}

		private static void LoadScene(string sceneName)
		{
			// A fresh GameObject runs the load; sceneName is assigned after AddComponent, so Awake
			// has already run by then.
			CustomSceneManager.SceneLoaderMono sceneLoaderMono = new GameObject("SceneLoaderMono").AddComponent<CustomSceneManager.SceneLoaderMono>();
			sceneLoaderMono.sceneName = sceneName;
		}

		private const float FakeLoadingDuration = 0.5f;

		private static int currentLevel;

		private static List<int> randomLevels;

		/// <summary>
		/// A static class cannot be a MonoBehaviour, so any component behaviour sits in this nested
		/// type.
		/// </summary>
		private partial class SceneLoaderMono : MonoBehaviour
		{
			private void Awake()
			{
				AsyncOperation asyncOperation = SceneManager.LoadSceneAsync(this.sceneName);
				// Activation is held back so the coroutine decides when the new scene replaces the
				// current one.
				asyncOperation.allowSceneActivation = false;
				base.StartCoroutine(this.SceneCoroutine(asyncOperation));
			}

			private IEnumerator Start()
			{
				yield return null;
				yield break;
			}

			public string sceneName;
		}
	}
}
