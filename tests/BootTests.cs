/*
 * Boots the main menu and a two-scene level 5 through R, failing on any logged error or exception.
 * The menu case checks that its start button ignores clicks while the logos play and loads the
 * first cutscene once shown.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class BootTests
{
	[Fact]
	public void MainMenuBootsThroughRAndItsStartButtonStartsTheGameOnlyOnceShown()
	{
		Engine.Reset();
		TestLevel.Folders();
		var errors = new List<string>();
		Debug.logged = (t, s) => { if (t == LogType.Exception || t == LogType.Error) errors.Add(s); };
		var loaded = new List<string>();
		Engine.sceneLoader = loaded.Add;
		// With the logos played, the start button stays unclickable for the first seconds.
		R.shouldSkipLogos = false;
		TestLevel.Boot(GameState.MAINMENU);
		GameObject start = GameObject.Find("VerticalListMainMenu/ButtonStart");
		Engine.Run(2f);
		Assert.False(start.GetComponent<Collider>().enabled);
		Engine.Click(start);
		Engine.Run(5f);
		Assert.Empty(loaded);

		Engine.Run(20f);
		// Full alpha on the button's text marks it as shown.
		Assert.Equal(1f, start.transform.Find("Text").GetComponent<TextMeshPro>().color.a, 3);
		Engine.Click(start);
		Engine.Run(10f);
		Debug.logged = null;
		Assert.Empty(errors);
		// A single entry shows the early click added no load of its own.
		Assert.Equal(new[] { "Cutscene 1" }, loaded);
	}

	[Fact]
	public void LevelBootsThroughRAndPlaysItsIntro()
	{
		Engine.Reset();
		TestLevel.Folders();
		var errors = new List<string>();
		Debug.logged = (t, s) => { if (t == LogType.Exception || t == LogType.Error) errors.Add(s); };
		Level5 level = TestLevel.MakeLevel<Level5>();
		TestLevel.AddScene<TainaSceneLevel5>(level, 2, ("Taina", typeof(Taina_5)));
		TestLevel.AddScene<PeterSceneLevel5>(level, 4, ("Peter", typeof(Peter_5)));
		R r = TestLevel.BootLevel();
		Engine.Run(5f);
		Debug.logged = null;
		Assert.Empty(errors);
		Assert.Same(level, r.level);
		Assert.Same(level.sceneTaina, level.currentScene);
	}
}
