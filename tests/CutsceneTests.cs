using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Boots "Cutscene N" as the start program does: the boot object Main with R, Main and the
/// CutsceneN script (ID N, the video's length in duration); records the scenes the game asks for.</summary>
static class CutsceneBoot
{
	public static List<string> Boot(int id, float duration = 30f)
	{
		Engine.Reset();
		TestLevel.Folders();
		var loaded = new List<string>();
		Engine.sceneLoader = loaded.Add;
		TestLevel.Boot(GameState.CUTSCENE, main =>
		{
			var cutscene = (Cutscene)main.AddComponent(Type.GetType("Cutscene" + id + ", Game") ?? typeof(Cutscene));
			cutscene.ID = id;
			cutscene.duration = duration;
		});
		return loaded;
	}
}

[Collection("Engine")]
public class CutsceneTests
{
	[Fact]
	public void EscapeSkipsTheCutsceneToItsLevel()
	{
		var loaded = CutsceneBoot.Boot(1);
		Engine.Run(12f);
		Engine.PressKey(KeyCode.Escape);
		Engine.Run(3f);
		Assert.Equal(new[] { "Level 1" }, loaded);
	}

	[Fact]
	public void SkipButtonOnTheLastCutsceneEndsInTheCreditsThenTheMenu()
	{
		var loaded = CutsceneBoot.Boot(7);
		Engine.Run(2f);
		// The first click shows the skip button, the second one reaches it.
		Engine.Click(GameObject.Find("UI/SkipCinematic"));
		Engine.Run(1f);
		Engine.Click(GameObject.Find("UI/SkipCinematic"));
		Engine.Run(5f);
		GameObject credits = R.get.ui.credits.gameObject;
		Assert.True(credits.activeSelf);
		Engine.Run(220f, 0.25f);
		Assert.False(credits.activeSelf);
		Assert.Equal(new[] { "MainMenu" }, loaded);
	}

	[Fact]
	public void EscapeMenuButtonsCloseItAndGoBackToTheMenu()
	{
		var loaded = CutsceneBoot.Boot(1);
		R.get.ui.ShowEscapeMenu();
		Assert.True(R.get.ui.escapeMenu.isOn);
		Engine.Click(GameObject.Find("UI/EscapeMenu/ButtonQuitEscapeMenu"));
		Assert.False(R.get.ui.escapeMenu.isOn);
		R.get.ui.ShowEscapeMenu();
		Engine.Click(GameObject.Find("UI/EscapeMenu/ButtonBackToMenu"));
		Engine.Step(0.1f);
		Assert.Equal(new[] { "MainMenu" }, loaded);
	}
}
