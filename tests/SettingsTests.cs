/*
 * Drives the settings menu the way a player does and checks both the live setting values and the
 * Settings.json file in the test's persistent-data folder. MainMenuBoot makes a fresh folder whose
 * resources hold one text in five languages, boots the main menu with the logos skipped, and
 * clicks the settings button. The tests then click arrows, drag a slider cursor, or write a
 * settings file by hand before booting. The language test resets and boots again without making a
 * new folder, so the second boot reads the file that the first one wrote.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Boots the main menu scene as the engine does: the boot object wakes R, which starts the managers.</summary>
static class MainMenuBoot
{
	/// <summary>
	/// Only texts are given, so the objectives list is empty; the title checks below depend on this
	/// entry's English and French strings.
	/// </summary>
	public static string FreshFolders() => TestLevel.Folders("{ \"ID\": \"MainMenu_ButtonSettings\", \"textFR\": \"Paramètres\", \"textEN\": \"Settings\", \"textDE\": \"Einstellungen\", \"textES\": \"Ajustes\", \"textPO\": \"Definições\" }");

	/// <summary>Boots the main menu with its camera, the logos skipped, and opens the settings menu from its
	/// list as the player does; the button's listener is the scene's.</summary>
	public static void OpenSettings()
	{
		R.shouldSkipLogos = true;
		Engine.CreateSceneObject("Main Camera").AddComponent<Camera>();
		TestLevel.Boot(GameState.MAINMENU);
		Engine.Run(8f);
		MenuButton settings = GameObject.Find("VerticalListMainMenu/ButtonSettings").GetComponent<MenuButton>();
		settings.callback.AddListener(R.get.mainMenu.OnClickSettings);
		Engine.Click(settings.gameObject);
		Engine.Run(1f);
	}
}

[Collection("Engine")]
public class SettingsTests
{
	[Fact]
	public void LanguageChosenInTheMenuIsSavedAndAppliedAtTheNextBoot()
	{
		Engine.Reset();
		string dir = MainMenuBoot.FreshFolders();
		MainMenuBoot.OpenSettings();
		var title = GameObject.Find("UI/SettingsMenu/SettingsTitle").GetComponent<TMPro.TextMeshPro>();
		// A fresh folder has no Settings.json, and the language starts as English.
		Assert.Equal(SystemLanguage.English, R.get.textManager.lang);
		Assert.Equal("Settings", title.text);

		// One step right from English selects French, which the file stores as id 1.
		Engine.Click(GameObject.Find("UI/SettingsMenu/VerticalListSettings/Language/Language_SmallArrow_Right"));
		Engine.Run(0.5f);
		Assert.Equal("Paramètres", title.text);
		Assert.Equal("Français", GameObject.Find("UI/SettingsMenu/VerticalListSettings/Language/TextSelectedOption").GetComponent<TMPro.TextMeshPro>().text);
		// The voice volume of 0.5 set here has to come back after the reboot below.
		GameObject.Find("UI/SettingsMenu/VerticalListSettings/Voice").GetComponent<UISlider>().ValueChanged(0.5f);
		Assert.Contains("\"languageId\": 1", File.ReadAllText(Path.Combine(dir, "Settings.json")));

		Engine.Reset();
		// No new folder is made, so the environment variables still point at the folder that holds
		// the saved Settings.json.
		TestLevel.Boot(GameState.MAINMENU);
		Engine.Run(1f);
		Assert.Equal(SystemLanguage.French, R.get.textManager.lang);
		Assert.Equal(0.5f, R.get.settings.settingsValues.voiceVolume);
		// The settings title is built in French at boot, before any click in this run.
		Assert.Equal("Paramètres", GameObject.Find("UI/SettingsMenu/SettingsTitle").GetComponent<TMPro.TextMeshPro>().text);
	}

	[Fact]
	public void MusicCursorHeldAndDraggedSetsTheMusicVolume()
	{
		Engine.Reset();
		string dir = MainMenuBoot.FreshFolders();
		MainMenuBoot.OpenSettings();
		// The cursor's screen position comes from the main camera made by OpenSettings, so the
		// mouse starts exactly on the cursor.
		GameObject cursor = GameObject.Find("UI/SettingsMenu/VerticalListSettings/Music/Slider/Slider_cursor");
		// The scene's reference from the cursor to its slider.
		typeof(UISliderCursor).GetField("slider", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.SetValue(cursor.GetComponent<UISliderCursor>(), GameObject.Find("UI/SettingsMenu/VerticalListSettings/Music").GetComponent<UISlider>());
		Input.mousePosition = Camera.main.WorldToScreenPoint(cursor.transform.position);
		Engine.PressMouse(cursor);
		// Eight frames of 12 pixels each drag the cursor 96 pixels to the left while the button is
		// held.
		for (int i = 0; i < 8; i++)
		{
			Input.mousePosition += Vector3.left * 12;
			Engine.Step(1f / 30f);
		}
		Engine.ReleaseMouse();
		Engine.Run(0.5f);
		// The volume is compared to three decimal places, because a dragged position seldom lands
		// exactly on 0.5.
		Assert.Equal(0.5f, R.get.settings.settingsValues.musicVolume, 3);
		R.get.audio.mixer.GetFloat("MasterVolume", out float decibels);
		// The mixer's MasterVolume must hold exactly the music volume converted to decibels.
		Assert.Equal(R.get.settings.settingsValues.musicVolume.NormalizedVolumeToDecibel(), decibels);
		Assert.Contains("\"musicVolume\": 0.5", File.ReadAllText(Path.Combine(dir, "Settings.json")));
	}

	[Fact]
	public void DesktopSettingsShowTheResolutionRowWhoseArrowChangesTheSavedResolution()
	{
		Engine.Reset();
		string dir = MainMenuBoot.FreshFolders();
		MainMenuBoot.OpenSettings();
		// The resolution row is expected to be shown in this desktop setup.
		Assert.True(GameObject.Find("UI/SettingsMenu/VerticalListSettings/Resolution").activeSelf);
		int resolution = R.get.settings.settingsValues.resolutionId;
		// The left arrow lowers the resolution id by one and saves the new id to the file straight
		// away.
		Engine.Click(GameObject.Find("UI/SettingsMenu/VerticalListSettings/Resolution/Resolution_SmallArrow_Left"));
		Engine.Run(0.5f);
		Assert.Equal(resolution - 1, R.get.settings.settingsValues.resolutionId);
		Assert.Contains("\"resolutionId\": " + (resolution - 1), File.ReadAllText(Path.Combine(dir, "Settings.json")));

		// A row switched off and on again keeps its arrows.
		GameObject row = GameObject.Find("UI/SettingsMenu/VerticalListSettings/Resolution");
		row.SetActive(false);
		row.SetActive(true);
		Engine.Click(GameObject.Find("UI/SettingsMenu/VerticalListSettings/Resolution/Resolution_SmallArrow_Left"));
		Engine.Run(0.5f);
		// A second click lowers the id again, so two clicks give the starting id minus 2.
		Assert.Equal(resolution - 2, R.get.settings.settingsValues.resolutionId);
	}

	[Fact]
	public void ResolutionSavedPastTheEndFallsBackToTheLargest()
	{
		Engine.Reset();
		string dir = MainMenuBoot.FreshFolders();
		// A resolution id of 9 is saved, past the end of the list in this setup.
		File.WriteAllText(Path.Combine(dir, "Settings.json"), "{ \"languageId\": 0, \"musicVolume\": 1, \"voiceVolume\": 1, \"resolutionId\": 9, \"display\": 1, \"quality\": 0, \"help\": 1 }");
		TestLevel.Boot(GameState.MAINMENU);
		// The boot replaces it with 2, the last valid index.
		Assert.Equal(2, R.get.settings.settingsValues.resolutionId);
	}
}
