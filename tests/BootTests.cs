using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class BootTests
{
	[Fact]
	public void MainMenuBootsThroughRAndShowsItsList()
	{
		Engine.Reset();
		TestLevel.Folders();
		var errors = new List<string>();
		Debug.logged = (t, s) => { if (t == LogType.Exception || t == LogType.Error) errors.Add(s); };
		R.shouldSkipLogos = false;
		TestLevel.Boot(GameState.MAINMENU);
		GameObject start = GameObject.Find("VerticalListMainMenu/ButtonStart");
		Engine.Run(2f);
		Assert.False(start.GetComponent<Collider>().enabled);

		Engine.Run(25f);
		Debug.logged = null;
		Assert.Empty(errors);
		Assert.Equal(1f, start.transform.Find("Text").GetComponent<TextMeshPro>().color.a, 3);
		Assert.True(start.GetComponent<Collider>().enabled);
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
