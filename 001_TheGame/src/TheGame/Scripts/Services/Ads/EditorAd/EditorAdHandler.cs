/*
 * Simulates ads in the scene. Each Show call instantiates a popup prefab and wires its
 * EditorAdButton, so that pressing finish or skip reports the outcome and destroys the popup.
 */
using TheGame.Scripts.Services.Ads;
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace

namespace TheGame.Scripts.Services.Ads.EditorAd
{
	/// <summary>
	/// Popups are parented under the scene's CanvasScaler. The prefab fields must be assigned before
	/// any Show call, because a newly constructed handler leaves them null.
	/// </summary>
	public class EditorAdHandler : IAdHandler
	{
		public GameObject bannerAdPopup;
		public GameObject interAdPopup;
		public GameObject rewardAdPopup;
		
		public GameObject interAdPopupPrefab;
		public GameObject bannerAdPopupPrefab;
		public GameObject rewardAdPopupPrefab;

		private int hasRewardedCounter = 0;
		
		public void Load()
		{
		}

		public bool IsShowingAd() { return false; }

		private static GameObject Instantiate(GameObject prefab)
		{
			// The popup becomes a child of the CanvasScaler that FindObjectOfType returns.
			return GameObject.Instantiate(prefab, Object.FindObjectOfType<CanvasScaler>().transform);
		}

		public void ShowInter(IAdHandler.InterClosedCallback interClosedCallback)
		{
			interAdPopup = Instantiate(interAdPopupPrefab);

			interAdPopup
				.GetComponentInChildren<EditorAdButton>().finish = new(() =>
			{
				// The callback runs before the popup is destroyed, so AdService sends its
				// analytics and the caller reacts while the popup still exists.
				interClosedCallback?.Invoke();
				GameObject.Destroy(interAdPopup);
			});
		}

		public void ShowRewarded(IAdHandler.RewardedCallback rewardedCallback)
		{
			rewardAdPopup = Instantiate(rewardAdPopupPrefab);

			var editorAdButton = rewardAdPopup.GetComponentInChildren<EditorAdButton>();

			// Finish reports the ad as watched (true), skip reports it as skipped (false), and
			// both destroy the popup afterwards.
			editorAdButton.finish = new(() =>
			{
				rewardedCallback?.Invoke(true);
				GameObject.Destroy(rewardAdPopup);
			});

			editorAdButton.skip = new(() =>
			{
				rewardedCallback?.Invoke(false);
				GameObject.Destroy(rewardAdPopup);
			});
		}

		/// <summary>
		/// Each call makes a new banner and overwrites the field, so HideBanner destroys only the
		/// banner made last.
		/// </summary>
		public void ShowBanner()
		{
			bannerAdPopup = Instantiate(bannerAdPopupPrefab);
		}

		public void HideBanner()
		{
			GameObject.Destroy(bannerAdPopup);
		}

		/// <summary>
		/// These report no ad as ready, even though the Show methods display a popup regardless.
		/// </summary>
		public bool HasRewarded() { return false; }

		public bool HasInter() { return false; }
	}
}
