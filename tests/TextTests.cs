/*
 * Checks that text and objective lookups follow the chosen language, and that ids they don't hold
 * give "MISSING". Before the main menu boots, Objectives.json is overwritten with one objective
 * that has text in five languages, and GameText.json keeps the settings-button text from
 * FreshFolders.
 */
using System.IO;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class TextTests
{
	[Fact]
	public void TextsFollowTheLanguageAndAnUnknownIdIsMissing()
	{
		Engine.Reset();
		string dir = MainMenuBoot.FreshFolders();
		File.WriteAllText(Path.Combine(dir, "Resources", "Objectives.json"), "{ \"objs\": [ { \"ID\": \"Level2_obj\", \"level\": 2, \"scene\": \"Camp\", \"textEN\": \"Find the boat\", \"textFR\": \"Trouver le bateau\", \"textDE\": \"Das Boot finden\", \"textES\": \"Encontrar el barco\", \"textPO\": \"Encontrar o barco\" } ] }");
		TestLevel.Boot(GameState.MAINMENU);
		TextManager text = R.get.textManager;
		Assert.Equal("Settings", text.GetText("MainMenu_ButtonSettings"));
		Assert.Equal("Find the boat", text.GetObj("Level2_obj"));

		// Language id 2 switches both the text lookup and the objective lookup to German at once.
		R.get.settings.SetAndApplyLanguage(2);
		Assert.Equal("Einstellungen", text.GetText("MainMenu_ButtonSettings"));
		Assert.Equal("Das Boot finden", text.GetObj("Level2_obj"));
		Assert.Equal("MISSING", text.GetText("NoSuchText"));
		// A null id gives "MISSING" like any unknown id, with no exception thrown.
		Assert.Equal("MISSING", text.GetText(null));
		Assert.Equal("MISSING", text.GetObj("NoSuchObj"));
		Assert.Equal("MISSING", text.GetName("NoSuchName"));
		// An unknown line still gives back an object, and its text is "MISSING".
		Assert.Equal("MISSING", text.GetLine("NoSuchLine").GetText());
	}
}
