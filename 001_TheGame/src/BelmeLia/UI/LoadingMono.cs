/*
 * Stretches a loading bar horizontally by CustomSceneManager.LoadingProgress each frame, starting
 * from zero scale so nothing shows before the first Update.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BelmeLia.UI
{
	public class LoadingMono : MonoBehaviour
	{
		private void Awake()
		{
			if (this.bar != null)
			{
				this.bar.rectTransform.localScale = Vector3.zero;
			}
		}

		/// <summary>The bar grows with the loading scene's progress.</summary>
		private void Update()
		{
			if (this.bar != null)
			{
				this.bar.rectTransform.localScale = new Vector3(CustomSceneManager.LoadingProgress, 1f, 1f);
			}
		}

		public Image bar;

		public Canvas canvas;
	}
}
