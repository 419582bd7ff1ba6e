/*
 * Sets this object's Text once at Start to the localized text for textId, with parameters filled
 * in; Load must run before.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TheGame.Scripts.Localization
{
	public class TextLocalizationMono : MonoBehaviour
	{
		public Text text;
		public string textId;
		public string[] parameters;
		
		private void OnValidate()
		{
			text = GetComponent<Text>();
		}

		void Start()
		{
			text = GetComponent<Text>();
			
			text.text = LocalizationManager.GetText(textId, parameters);
		}
	}
}
