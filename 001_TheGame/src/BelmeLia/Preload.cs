/*
 * Starts the game. Awake overwrites the stored version marker with -1, loads player data, keeps
 * the screen awake, caps the frame rate at 30 and restricts mobile to portrait. Start waits a
 * frame, then starts services and localization and loads the last unlocked level through
 * CustomSceneManager.
 */
using System;
using System.Collections;
using ZenreLin;
using TheGame.Scripts.Localization;
using TheGame.Scripts.Services;
using UnityEngine;

namespace BelmeLia
{
	public class Preload : MonoBehaviour
	{
		private static int CurrentVersion
		{
			get
			{
				int version;
				try
				{
					// The key joins both constants, so with 1 and 1 it reads
					// "CURRENT_BUILD_VERSION_1_1".
					version = PlayerPrefs.GetInt("CURRENT_BUILD_VERSION_" + buildVersion + "_" + PotatoUpdate, 0);
				}
				catch
				{
					version = 0;
				}
				return version;
			}
			set
			{
				PlayerPrefs.SetInt("CURRENT_BUILD_VERSION_" + buildVersion + "_" + PotatoUpdate, value);
				PlayerPrefs.Save();
			}
		}

		private void Awake()
		{
			this.UpdateVersion(Preload.CurrentVersion, -1);
			Preload.CurrentVersion = -1;
			PlayerData.Load();
			HMConsole.Log("Version: " + Application.version);
			int targetFrameRate = 30;
			// The screen does not dim while the game runs.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			HMConsole.Log("Sleep Timout: " + Screen.sleepTimeout);
			Application.targetFrameRate = targetFrameRate;
			HMConsole.Log("Target Frame Rate: " + targetFrameRate);
			OrientationRestriction.Orientation = OrientationRestriction.PortraitOnMobile;
		}

		private void UpdateVersion(int fromVersion, int toVersion)
		{
		}

		private IEnumerator Start()
		{
			// Services begin one frame after Start first runs.
			yield return null;
			Debug.Log("LOADED");
			// The services start once Awake has loaded the player data, then the player's level
			// loads.
			ServiceProvider.LoadServices();
			LocalizationManager.Load();
			CustomSceneManager.LoadLastUnlockedLevel();
			yield break;
		}

		private const int buildVersion = 1;

		private const int PotatoUpdate = 1;

		private const int preloadVersionForNewInstalls = -1;
	}
}
