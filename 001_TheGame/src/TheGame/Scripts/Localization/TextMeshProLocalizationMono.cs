/*
 * Sets this object's TextMeshPro once at Start to the localized text for textId, with parameters
 * filled in; LocalizationManager.Load must run before.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TheGame.Scripts.Localization
{
	public class TextMeshProLocalizationMono : MonoBehaviour
	{
		public TextMeshPro text;
		public string textId;
		public string[] parameters;
		
		private void OnValidate()
		{
			text = GetComponent<TextMeshPro>();
		}

		void Start()
		{
			text = GetComponent<TextMeshPro>();
			
			text.text = LocalizationManager.GetText(textId, parameters);
		}
	}
}
