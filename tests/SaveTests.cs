/*
 * Checks that level progress written to the save file in the persistent-data folder comes back
 * after the engine is reset and booted again, and that menu-side queries and resets read and
 * rewrite that file. Each test resets the engine, points the persistent-data and resources paths
 * at a fresh temporary folder through environment variables, and boots either a small level 5 or
 * the main menu. It then switches on the static SaveManager.saveSystemEnabled flag before saving
 * or loading. Dispose deletes that folder and clears both variables, so later tests in the shared
 * collection start without this test's files.
 */
using System;
using System.IO;
using SaveSystem;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests in the same xUnit collection never run in parallel, which these need because they share
/// static engine state and environment variables.
/// </summary>
[Collection("Engine")]
public class SaveTests : IDisposable
{
	/// <summary>
	/// An expression-bodied property, so the path is read at each use, after the test has set its
	/// own persistent-data folder.
	/// </summary>
	static string saveFile => Path.Combine(Application.persistentDataPath, "SaveFile.json");

	/// <summary>
	/// Stays null in tests that never call UseFreshFolders, so Dispose then has nothing to delete.
	/// </summary>
	string dir;

	public void Dispose()
	{
		// Deleting recursively also removes the Resources subfolder and any save file written
		// inside it.
		if (dir != null)
			Directory.Delete(dir, true);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", null);
		Environment.SetEnvironmentVariable("RESOURCES_PATH", null);
	}

	/// <summary>Fresh persistent-data and resources folders; the resources hold one objective of level 5.</summary>
	void UseFreshFolders()
	{
		dir = TestLevel.Folders("", "{ \"ID\": \"Level5_Camera\", \"level\": 5, \"scene\": \"PeterSceneLevel5\" }");
	}

	/// <summary>Boots the small level 5; its one token is content that Resources can't give here, so it joins the manager after the boot.</summary>
	static Level5 BootLevel5(out Token token)
	{
		Level5 level = TestLevel.MakeLevel<Level5>();
		TestLevel.AddScene<TainaSceneLevel5>(level, 2, ("Taina", typeof(Taina_5)), ("Phone", typeof(Phone_5)));
		TestLevel.AddScene<PeterSceneLevel5>(level, 4, ("Peter", typeof(Peter_5)));
		TestLevel.BootLevel();
		token = new GameObject("TokenPhone").AddComponent<Token>();
		R.get.tokenManager.listTokens[0].Add(token);
		return level;
	}

	[Fact]
	public void LevelProgressSavedToTheFileIsRestoredInAFreshBoot()
	{
		Engine.Reset();
		UseFreshFolders();
		// Saving is switched on only after the boot, and before the changes below are made.
		Level5 level = BootLevel5(out Token token);
		SaveManager.saveSystemEnabled = true;
		level.OpenPeter();
		level.SetOkMeteoriteOnNuna();
		level.objs.CompleteObjective("Camera");
		token.Unlock();
		level.sceneTaina.dicoCharacters["Taina"].CheckPath("TokenPhone");
		level.sceneTaina.dicoInteractions["Phone"].Deactivate();
		// This write is the only thing that carries the changes over to the second boot.
		R.get.save.SaveGameStateToHardDrive();

		Engine.Reset();
		// The second boot builds new level and token objects, so the assertions below can pass
		// only if their values come from the file.
		level = BootLevel5(out token);
		// The level is still at BASE here, which shows that booting alone restores nothing until
		// LoadLevel runs.
		Assert.Equal(Level5.BASE, level.levelState);
		SaveManager.saveSystemEnabled = true;
		R.get.save.LoadLevel();

		Assert.Equal(Level5.PETER_OPENED, level.levelState);
		Assert.True(level.okMeteoriteOnNuna);
		Assert.Equal(new[] { "Camera" }, level.objs.GetCompletedObjectives());
		Assert.True(token.unlocked);
		Assert.Contains("TokenPhone", level.sceneTaina.dicoCharacters["Taina"].listTokenPathSeen);
		Assert.False(level.sceneTaina.dicoInteractions["Phone"].IsActive());
		Assert.True(level.scenePeter.activated);
		Assert.Equal(5, R.get.save.GetLastPlayedLevel());
	}

	[Fact]
	public void ResetLevelAndResetProgressRewriteTheFileThatTheMenuAnswersFrom()
	{
		Engine.Reset();
		UseFreshFolders();
		Level5 level = BootLevel5(out _);
		SaveManager.saveSystemEnabled = true;
		level.SetState(Level5.TAINA_OK_INTRO);
		R.get.save.SaveGameStateToHardDrive();

		Engine.Reset();
		// The main menu boot has no level, so these answers can only come from the file.
		SaveManager save = TestLevel.Boot(GameState.MAINMENU).save;
		Assert.True(save.CheckIfStartedLevel(5));
		Assert.Equal(5, save.GetLastPlayedLevel());
		Assert.Equal(5, save.GetHighestPlayedLevel());

		save.ResetLevel(5);
		// Init runs after each reset to read the file again, so each assertion checks what was
		// written to disk rather than what is in memory.
		save.Init();
		Assert.False(save.CheckIfStartedLevel(5));
		Assert.Equal(5, save.GetLastPlayedLevel());

		// Without the flag, ResetProgress puts the last played level back to 1 but leaves the
		// highest at 5; passing true also resets the highest.
		save.ResetProgress();
		save.Init();
		Assert.Equal(1, save.GetLastPlayedLevel());
		Assert.Equal(5, save.GetHighestPlayedLevel());

		save.ResetProgress(true);
		save.Init();
		Assert.Equal(1, save.GetHighestPlayedLevel());
	}

	[Fact]
	public void WithoutAFileOrWithACorruptOneTheGameStartsFromNothingAndSavesAfresh()
	{
		Engine.Reset();
		UseFreshFolders();
		// With no file at all, both level queries start from 1 and no level counts as started.
		SaveManager save = TestLevel.Boot(GameState.MAINMENU).save;
		Assert.Equal(1, save.GetLastPlayedLevel());
		Assert.Equal(1, save.GetHighestPlayedLevel());
		Assert.False(save.CheckIfStartedLevel(1));

		// The JSON is cut off in the middle, so it cannot be parsed.
		File.WriteAllText(saveFile, "{ \"lastPlayedLevel\": 4, \"Level4State\": {");
		Engine.Reset();
		Level5 level = BootLevel5(out _);
		SaveManager.saveSystemEnabled = true;
		// Loading the broken file leaves level 5 at BASE and reports level 4 as not started, the
		// same as having no file.
		R.get.save.LoadLevel();
		Assert.Equal(Level5.BASE, level.levelState);
		Assert.False(R.get.save.CheckIfStartedLevel(4));

		level.SetState(Level5.TAINA_OK_INTRO);
		R.get.save.SaveGameStateToHardDrive();
		// Init reads back the file just written in place of the broken one.
		R.get.save.Init();
		Assert.True(R.get.save.CheckIfStartedLevel(5));
	}

	[Fact]
	public void ANotificationCheckOfTheEndingTokenLeavesSavingOn()
	{
		Engine.Reset();
		UseFreshFolders();
		Level5 level = BootLevel5(out Token token);
		SaveManager.saveSystemEnabled = true;
		level.SetState(Level5.PETER_CLOSED);
		token.Unlock();
		level.sceneTaina.CheckPersoNotifs();
		// One second of engine time runs so that whatever the notification check starts can finish
		// before the save.
		Engine.Run(1f);

		R.get.save.SaveGameStateToHardDrive();
		// The file exists only if the check left saving switched on.
		Assert.True(File.Exists(saveFile));
	}
}
