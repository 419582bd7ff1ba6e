using UnityEngine;
using UnityEngine.UI;

namespace TheGame.Scripts.Services.Ads.EditorAd
{
	/// <summary>
	/// The buttons of an editor ad popup: the finish button ends the ad (watched), the skip button
	/// closes it (not watched).
	/// </summary>
	public class EditorAdButton : MonoBehaviour
	{
		public Button finishButton;
		public Button skipButton;

		public System.Action finish;
		public System.Action skip;

		private void Start()
		{
			if (finishButton != null) finishButton.onClick.AddListener(() => finish?.Invoke());
			if (skipButton != null) skipButton.onClick.AddListener(() => skip?.Invoke());
		}
	}
}
