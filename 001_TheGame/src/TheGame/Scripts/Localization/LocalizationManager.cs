/*
 * Loads one language's texts from a JSON resource named by its language code and looks up texts by
 * id in it. Load must run before GetText or HasText; otherwise the table is empty and every lookup
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

using Pelnelin.SelsaNex;
using TMPro;
using UnityEngine.SceneManagement;

namespace TheGame.Scripts.Localization
{
	public static class LocalizationManager
	{
		public static TextAsset TranslationText
		{
			// Reading this always rewrites the saved language from the system language, so a
			// stored choice does not survive it. Listed languages that have no entry in
			// GetLanguageCode, such as Portuguese, get an empty code and fall back to English at
			// the empty check.
			get
			{
				var systemLanguage = Application.systemLanguage;

				if (systemLanguage is SystemLanguage.Portuguese or SystemLanguage.Spanish or SystemLanguage.German or SystemLanguage.Russian or SystemLanguage.Arabic or SystemLanguage.ChineseSimplified or SystemLanguage.ChineseTraditional or SystemLanguage.English or SystemLanguage.French or SystemLanguage.Japanese or SystemLanguage.Korean or SystemLanguage.Polish or SystemLanguage.Portuguese or SystemLanguage.Romanian or SystemLanguage.Spanish or SystemLanguage.Turkish or SystemLanguage.Ukrainian or SystemLanguage.Vietnamese)
				{
					LanguageCode = GetLanguageCode(systemLanguage);
				}
				else
				{
					LanguageCode = English;
				}
				
				if (LanguageCode == "")
				{
					LanguageCode = English;
				}
				
				// The result is null when no resource has that name, which Load reports.
				return Resources.Load<TextAsset>(LanguageCode);
			}
		}

		/// <summary>
		/// Backed by the Language key in PlayerPrefs and saved at once on every set; it reads as an
		/// empty string when never set.
		/// </summary>
		public static string LanguageCode
		{ 
			get => PlayerPrefs.GetString("Language", "");
			set
			{
				PlayerPrefs.SetString("Language", value);
				PlayerPrefs.Save();
			}
		}
		
		// Language Codes
		public const string English = "en"; 
		public const string French = "fr";
		public const string Japanese = "ja";
		public const string ChineseSimplified = "zh-CN";
		public const string ChineseTraditional = "zh-TW";
		public const string German = "de";
		public const string Spanish = "es";
		public const string Russian = "ru";
		public const string Turkish = "tr";
		
		// Lookup Table contains Dictionary that contains all texts in every available language
		// ReSharper disable once InconsistentNaming
		public static Dictionary<string, Dictionary<string, string>> LookUpTable = new Dictionary<string, Dictionary<string, string>>();

		/// <summary>
		/// The table's outer key is the language code and its inner key is the text id. An unknown
		/// id returns defaultValue when one is given; otherwise it logs and returns an empty
		/// string.
		/// </summary>
		public static string GetText(string textId, [Optional]string[] parameters, [Optional] string defaultValue )
		{
			if (!LookUpTable.ContainsKey(LanguageCode))
			{
				Debug.LogError($"There are no itmes for the language id: {LanguageCode}");
				
				return "";
			}

			if (!LookUpTable[LanguageCode].TryGetValue(textId, out var text))
			{
				if (defaultValue != null)
					return defaultValue;
				
				Debug.LogError($" ID {textId} cannot be found inside of dictonary.");
				
				return "";
			}
			
			if (parameters == null)
			{
				return text;
			}
			
			var finalText = text;
			
			// Each parameter replaces the placeholder with its index, e.g. "{0} coins" with ["5"]
			// gives "5 coins"; placeholders without a parameter stay as written.
			for (int i = 0; i < parameters.Length; i++)
			{
				finalText = finalText.Replace("{" + i + "}", parameters[i]);
			}
			
			return finalText;
		}

		public static bool HasText(string textId)
		{
			return LookUpTable.ContainsKey(LanguageCode) && LookUpTable[LanguageCode].ContainsKey(textId);
		}

		public static void Load()
		{
			// Load the Json File
			var textAsset = TranslationText;
			
			if(textAsset == null)
				Debug.LogError("Localization file was not loaded");
			else
			{
				// Create Thedictionary
				LookUpTable = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(textAsset.text);
			}
		}

		public static string GetLanguageCode(SystemLanguage language)
		{
			return language switch
			{
				SystemLanguage.English => English, 
				SystemLanguage.French =>  French,
				SystemLanguage.Japanese =>  Japanese,
				SystemLanguage.ChineseSimplified =>  ChineseSimplified,
				SystemLanguage.ChineseTraditional =>  ChineseTraditional,
				SystemLanguage.German =>  German,
				SystemLanguage.Spanish =>  Spanish,
				SystemLanguage.Russian =>  Russian,
				SystemLanguage.Turkish =>  Turkish,
				_ => ""
			};
		}
	}
}
