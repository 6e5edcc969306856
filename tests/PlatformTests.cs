/*
 * Covers platform-bound behaviour: where achievements are reported, the Android loading state, the
 * screenshot key and automatic quality. Achievements and the S key run on a booted first cutscene.
 * Each test restores what it changes, such as the log hook, the current directory, the mobile
 * flag, the quality level and the resolution.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class PlatformTests
{
	[Fact]
	public void AchievementGoesToThePlatformTheGameRunsOn()
	{
		CutsceneBoot.Boot(1);
		var lines = new List<string>();
		Debug.logged = (type, text) => lines.Add(text);
		try
		{
			// With mobile off, the unlock gets the [steam] log line; after mobile is set, unlocks
			// and the achievements button go through the [mob] lines.
			R.get.UnlockAchievement(R.ACHIEVEMENT_2);
			R.get.mobile = true;
			R.get.UnlockAchievement(R.ACHIEVEMENT_3);
			R.get.settings.OnClickGameCenterButton();
		}
		finally { Debug.logged = null; }
		Assert.Equal(new[] { "[steam] TriggerAchievement INUA_ACH_2", "[mob] GetAchievement INUA_ACH_3", "[mob] ShowAchievements" }, lines);
	}

	[Fact]
	public void AndroidLoadingSceneGoesOnToTheMainMenu()
	{
		Engine.Reset();
		var loaded = new List<string>();
		Engine.sceneLoader = loaded.Add;
		TestLevel.Boot(GameState.LOADING_ANDROID, main => main.AddComponent<AndroidAssetManagerUI>());
		Engine.Run(1f);
		Assert.Equal(new[] { "MainMenu" }, loaded);
	}

	[Fact]
	public void SKeyWritesAScreenshot()
	{
		CutsceneBoot.Boot(1);
		string before = Directory.GetCurrentDirectory(), folder = Directory.CreateTempSubdirectory().FullName;
		// The screenshot goes to the current directory, so the directory is pointed at a temp
		// folder and set back even if the key press throws.
		Directory.SetCurrentDirectory(folder);
		try
		{
			Engine.PressKey(KeyCode.S);
			Engine.Step(0.1f);
		}
		finally { Directory.SetCurrentDirectory(before); }
		Assert.Single(Directory.GetFiles(folder, "screenshot*.png"));
	}

	[Fact]
	public void QualityStepsDownOnALowFrameRate()
	{
		Engine.Reset();
		// A desktop build drops the manager before it changes anything.
		int quality = QualitySettings.GetQualityLevel(), width = Screen.width;
		new GameObject("AutoQuality").AddComponent<AutoQualityManager>();
		Engine.Step(1f / 60f);
		Assert.Equal(quality, QualitySettings.GetQualityLevel());
		Assert.Equal(width, Screen.width);

		Application.isMobilePlatform = true;
		try
		{
			new GameObject("AutoQuality").AddComponent<AutoQualityManager>();
			Engine.Step(1f / 60f);
			Assert.Equal(2, QualitySettings.GetQualityLevel());
			// The first mobile frame sets quality 2. Then 3.5 s at 20 frames a second bring it to
			// 1 and the width to 1536, four fifths of 1920.
			Engine.Run(3.5f, 1f / 20f);
			Assert.Equal(1, QualitySettings.GetQualityLevel());
			Assert.Equal(1536, Screen.width);
		}
		finally
		{
			Application.isMobilePlatform = false;
			QualitySettings.SetQualityLevel(5);
			Screen.SetResolution(1920, 1080, FullScreenMode.FullScreenWindow);
		}
	}
}
