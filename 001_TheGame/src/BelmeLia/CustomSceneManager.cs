using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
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
			LevelListScriptable[] levelLists = Resources.LoadAll<LevelListScriptable>("");
			// Exactly one level list asset must exist under Resources; zero or several throw.
			if (levelLists == null || levelLists.Length != 1)
			{
				throw new Exception();
			}
			return levelLists[0];
		}

		public static void LevelComplete()
		{
			int lastUnlockedLevel = CustomSceneManager.LastUnlockedLevel;
			int currentLevel = CustomSceneManager.currentLevel;
			// Only raises the unlock, never lowers it; replaying an earlier level leaves it
			// unchanged.
			if (lastUnlockedLevel < currentLevel + 1)
			{
				int nextLevel = currentLevel + 1;
				// nextLevel is saved only if it appears as a value in randomLevels, so a level number
				// missing from that list is never unlocked.
				foreach (int level in CustomSceneManager.randomLevels)
				{
					if (level == nextLevel)
					{
						CustomSceneManager.LastUnlockedLevel = nextLevel;
					}
				}
			}
		}

		public static void LoadNextLevel()
		{
			// The level number after the current one; LoadLevelScene finds its scene in
			// randomLevels.
			int nextLevel = CustomSceneManager.currentLevel + 1;
			// Wraps to level 1 past the end, so the sequence loops after the last level.
			if (nextLevel > CustomSceneManager.randomLevels.Count)
			{
				nextLevel = 1;
			}
			CustomSceneManager.LoadLevelScene(nextLevel);
		}

		public static void RestartLevel()
		{
			int buildIndex = SceneManager.GetActiveScene().buildIndex;
			SceneManager.LoadScene(buildIndex, LoadSceneMode.Single);
		}

		public static void LoadLastUnlockedLevel()
		{
			// A first run has nothing unlocked yet (0) and starts at level 1.
			int lastUnlockedLevel = Math.Max(1, CustomSceneManager.LastUnlockedLevel);
			CustomSceneManager.LoadLevelScene(lastUnlockedLevel);
		}

		/// <summary>
		/// A level scene that was loaded some other way (started on its own) sets the current
		/// level from its name.
		/// </summary>
		public static void EditorFixCurrentLevel()
		{
			int idx = CustomSceneManager.randomLevels.IndexOf(LevelNumber(SceneManager.GetActiveScene().name));
			if (idx >= 0)
			{
				CustomSceneManager.currentLevel = idx + 1;
			}
		}

		/// <summary>The number at the end of a level scene's name or path: "Scenes/Level 3.unity" gives 3.</summary>
		private static int LevelNumber(string scenePath)
		{
			Match match = Regex.Match(scenePath, "(\\d+)(\\.unity)?$");
			return match.Success ? int.Parse(match.Groups[1].Value) : -1;
		}

		public static void LoadLevelScene(int levelNo)
		{
			// levelNo is 1-based; e.g. levelNo 3 loads scene "Level " + randomLevels[2].
			int idx = levelNo - 1;
			int sceneNumber = CustomSceneManager.randomLevels[idx];
			CustomSceneManager.LoadScene("Level " + sceneNumber);
			// Set after the load is started, since the scene itself loads asynchronously.
			CustomSceneManager.currentLevel = levelNo;
		}

		private static void LoadScene(string sceneName)
		{
			// A fresh GameObject runs the load. It stays inactive until sceneName is set, since its
			// Awake starts the load.
			GameObject loader = new GameObject("SceneLoaderMono");
			loader.SetActive(false);
			CustomSceneManager.SceneLoaderMono sceneLoaderMono = loader.AddComponent<CustomSceneManager.SceneLoaderMono>();
			sceneLoaderMono.sceneName = sceneName;
			loader.SetActive(true);
		}

		private const float FakeLoadingDuration = 0.5f;

		/// <summary>How far the scene being loaded is, from 0 to 1 (0 before the first load, 1 once a load is done).</summary>
		public static float LoadingProgress { get; private set; }

		private static int currentLevel;

		/// <summary>The numbers of the level scenes, in the order of the level list asset.</summary>
		private static List<int> randomLevels => LoadLevelList().levels.Select(level => LevelNumber(level.ScenePath)).ToList();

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

			/// <summary>The loading screen shows for FakeLoadingDuration, then the scene activates.</summary>
			private IEnumerator SceneCoroutine(AsyncOperation asyncOperation)
			{
				for (float time = 0f; time < CustomSceneManager.FakeLoadingDuration; time += Time.deltaTime)
				{
					CustomSceneManager.LoadingProgress = time / CustomSceneManager.FakeLoadingDuration;
					yield return null;
				}
				CustomSceneManager.LoadingProgress = 1f;
				asyncOperation.allowSceneActivation = true;
			}

			public string sceneName;
		}
	}
}
