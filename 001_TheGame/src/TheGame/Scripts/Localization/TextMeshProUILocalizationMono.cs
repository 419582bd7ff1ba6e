/*
 * Sets this object's TextMeshProUGUI once at Start to the localized text for textId, with
 * parameters filled in; LocalizationManager.Load must run before it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TheGame.Scripts.Localization
{
	public class TextMeshProUILocalizationMono : MonoBehaviour
	{
		public TextMeshProUGUI text;
		public string textId;
		public string[] parameters;
		
		private void OnValidate()
		{
			text = GetComponent<TextMeshProUGUI>();
		}

		void Start()
		{
			text = GetComponent<TextMeshProUGUI>();
			
			text.text = LocalizationManager.GetText(textId, parameters);
		}
	}
}
