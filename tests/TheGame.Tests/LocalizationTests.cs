/*
 * Loads the English table and checks parameter substitution, a caller-given fallback for unknown
 * ids, and a label whose text is filled in from its id.
 */
using TheGame.Scripts.Localization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TheGame.Tests
{
    public class LocalizationTests : PlayerTestBase
    {
        [Fact]
        public void TextsComeFromTheEnglishTableWithTheirParameters()
        {
            Example.Scenes.Register();
            Application.systemLanguage = SystemLanguage.English;
            LocalizationManager.Load();

            Assert.Equal("Level 7", LocalizationManager.GetText("level_no", new[] { "7" }));
            Assert.Equal("MAXED", LocalizationManager.GetText("maxed"));
            Assert.Equal("?", LocalizationManager.GetText("no_such_id", null, "?"));

            var label = new GameObject("label");
            // The label stays inactive until its id is set, so TextLocalizationMono starts with
            // no_money rather than an empty id.
            label.SetActive(false);
            label.AddComponent<Text>();
            label.AddComponent<TextLocalizationMono>().textId = "no_money";
            label.SetActive(true);
            EngineHost.Step(0.05f);
            Assert.Equal("Not enough money", label.GetComponent<Text>().text);
        }
    }
}
