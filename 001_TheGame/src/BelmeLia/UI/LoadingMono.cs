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
				// Starting the bar at zero scale keeps it invisible until loading progress scales
				// it up.
				this.bar.rectTransform.localScale = Vector3.zero;
			}
		}

		public Image bar;

		public Canvas canvas;
	}
}
