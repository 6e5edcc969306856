/*
 * Plays level 5 so that an intro line gives Taina the TokenThreeHunters clue, then asks her about
 * it in mind mode. It checks her notification, her seen list and the level flag before and after.
 */
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class MindModeTests
{
	[Fact]
	public void TokenGivenByALineIsAskedAboutInMindMode()
	{
		Play.Begin();
		Level5 level = Play.Level5();
		Play.Boot(level,
			Play.Line("Level5_TainaSceneLevel5_Intro+0", "Taina", "Tracks in the snow.", TokenActionType.Add, "TokenThreeHunters"),
			Play.Line("Level5_TainaSceneLevel5_Taina_TokenThreeHunters+0", "Taina", "Three hunters passed here."));
		// The clue is registered after Boot, but the intro line shown on Enter unlocks it and
		// records its line ID.
		Token token = Play.Token("TokenThreeHunters", 0);
		InteractiveCharacter taina = level.sceneTaina.dicoCharacters["Taina"];
		Play.Enter(level.sceneTaina);

		Assert.True(token.unlocked);
		Assert.Equal("Level5_TainaSceneLevel5_Intro+0", token.lineID);
		Engine.Run(1f);
		Play.Next();

		// The notification's dry run finds the clue unseen and changes nothing.
		Assert.True(taina.hasNotif);
		Assert.Empty(taina.listTokenPathSeen);
		Assert.False(level.okThreeHuntersOnTaina);

		Play.Click(taina);
		Assert.True(R.get.ui.mindMode.isOn);
		Play.Click(R.get.ui.mindMode.transform.Find("CircleToken/InnerCircle/TokenThreeHunters"));
		Assert.Equal("Three hunters passed here.", Play.Dialog());

		Play.Next();
		// Dismissing the clue's line sets the level flag, marks the clue seen, clears the
		// notification and closes mind mode.
		Assert.True(level.okThreeHuntersOnTaina);
		Assert.Contains("TokenThreeHunters", taina.listTokenPathSeen);
		Assert.False(taina.hasNotif);
		Assert.False(R.get.ui.mindMode.isOn);
		Assert.False(level.freezeAction);
		Play.End();
	}
}
