using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Boots the main menu scene as the engine does: the boot object wakes R, which starts the managers.</summary>
static class MainMenuBoot
{
	public static string FreshFolders() => TestLevel.Folders("{ \"ID\": \"MainMenu_ButtonSettings\", \"textFR\": \"Paramètres\", \"textEN\": \"Settings\", \"textDE\": \"Einstellungen\", \"textES\": \"Ajustes\", \"textPO\": \"Definições\" }");
}

[Collection("Engine")]
public class SettingsTests
{
	[Fact]
	public void LanguageChosenInTheMenuIsSavedAndAppliedAtTheNextBoot()
	{
		Engine.Reset();
		string dir = MainMenuBoot.FreshFolders();
		TestLevel.Boot(GameState.MAINMENU);
		Engine.Run(1f);
		var title = GameObject.Find("UI/SettingsMenu/SettingsTitle").GetComponent<TMPro.TextMeshPro>();
		Assert.Equal(SystemLanguage.English, R.get.textManager.lang);
		Assert.Equal("Settings", title.text);

		Engine.Click(GameObject.Find("UI/SettingsMenu/VerticalListSettings/Language/Language_SmallArrow_Right"));
		Engine.Run(0.5f);
		Assert.Equal("Paramètres", title.text);
		Assert.Equal("Français", GameObject.Find("UI/SettingsMenu/VerticalListSettings/Language/TextSelectedOption").GetComponent<TMPro.TextMeshPro>().text);
		GameObject.Find("UI/SettingsMenu/VerticalListSettings/Voice").GetComponent<UISlider>().ValueChanged(0.5f);
		Assert.Contains("\"languageId\": 1", File.ReadAllText(Path.Combine(dir, "Settings.json")));

		Engine.Reset();
		TestLevel.Boot(GameState.MAINMENU);
		Engine.Run(1f);
		Assert.Equal(SystemLanguage.French, R.get.textManager.lang);
		Assert.Equal(0.5f, R.get.settings.settingsValues.voiceVolume);
		Assert.Equal("Paramètres", GameObject.Find("UI/SettingsMenu/SettingsTitle").GetComponent<TMPro.TextMeshPro>().text);
	}

	[Fact]
	public void ResolutionSavedPastTheEndFallsBackToTheLargest()
	{
		Engine.Reset();
		string dir = MainMenuBoot.FreshFolders();
		File.WriteAllText(Path.Combine(dir, "Settings.json"), "{ \"languageId\": 0, \"musicVolume\": 1, \"voiceVolume\": 1, \"resolutionId\": 9, \"display\": 1, \"quality\": 0, \"help\": 1 }");
		TestLevel.Boot(GameState.MAINMENU);
		Assert.Equal(2, R.get.settings.settingsValues.resolutionId);
	}
}
