/*
 * Drives small levels through clicks, key presses and timed frames, checking dialog, level state,
 * objectives, clues, close-ups, the map and camera viewpoints. Play builds each level in a fixed
 * order. Begin resets the engine and hooks the log, a level builder adds scenes, fog and
 * close-ups, and Boot adds the dialog lines and boots. Only then can Token register clues and
 * Enter click a scene on the map. End unhooks the log and fails on any error or exception seen
 * since Begin.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays a small level through the game's own calls: clicks, keys and frames. Text lines come from
/// the test's SceneData, objectives and game texts from a temp resources folder.
/// </summary>
static class Play
{
	/// <summary>
	/// Error and exception texts caught by Begin's log hook; End checks that it is empty.
	/// </summary>
	public static List<string> errors;

	/// <summary>A fresh engine, temp folders with the given objectives, and the map intro skipped.</summary>
	public static void Begin(string objectives = "")
	{
		Engine.Reset();
		TestLevel.Folders("", objectives);
		errors = new List<string>();
		Debug.logged = (t, s) => { if (t == LogType.Exception || t == LogType.Error) errors.Add(s); };
		R.shouldSkipTale = true;
	}

	public static LineData Line(string id, string perso, string text, TokenActionType action = TokenActionType.None, string token = "")
	{
		// Every language gets the same text, so the shown line doesn't depend on the language
		// setting. The ID is what the game asks for. In these tests it joins level, scene name and
		// object, then the clue and close-up action for clue talks, and ends in +N for the line's
		// place.
		return new LineData(perso, text, text, text, text, text) { ID = id, tokenAction = action, token = token };
	}

	public static void Lines(Level level, params LineData[] lines)
	{
		SceneData data = ScriptableObject.CreateInstance<SceneData>();
		// All given lines share one action of one new SceneData, whichever scenes their IDs name.
		data.actions.Add(new ActionData { lines = new List<LineData>(lines) });
		level.listSceneData.Add(data);
	}

	/// <summary>Level 5 with Taina's scene (Taina, the intro, the phone close-up) and Peter's scene; boot it with Boot.</summary>
	public static Level5 Level5()
	{
		Level5 level = TestLevel.MakeLevel<Level5>();
		// The number is the plan count; each pair names an object and the script put on it.
		Scene taina = TestLevel.AddScene<TainaSceneLevel5>(level, 2, ("Taina", typeof(Taina_5)), ("Intro", typeof(IntroTaina_5)));
		// The Phone close-up has no actions; the phone clue test later finds a copy of it, named
		// Phone(Clone), as the current focus.
		Focus(taina, "Phone");
		Fog(taina);
		Fog(TestLevel.AddScene<PeterSceneLevel5>(level, 4, ("Peter", typeof(Peter_5)), ("Intro", typeof(IntroPeter_5)),
			("Rocks", typeof(Rocks_5)), ("House", typeof(House_5)), ("Geiger", typeof(Geiger_5))));
		return level;
	}

	/// <summary>Level 1 booted and entered, its intro played: Taina's scene holds the plaque, the skulls and a
	/// crane close-up of three pages, the clues TokenArchaeology and TokenSkull (unlocked).</summary>
	public static Level1 Level1()
	{
		Level1 level = TestLevel.MakeLevel<Level1>();
		Scene taina = TestLevel.AddScene<TainaSceneLevel1>(level, 3, ("Taina", typeof(Taina_1)), ("Intro", typeof(IntroTaina_1)),
			("Plaque", typeof(Plaque_1)), ("Skulls", typeof(Crane_1)));
		Fog(taina);
		// The crane close-up goes under the scene's Focus object and its pages under the
		// close-up's Cont, where the page test finds Page2.
		FocusCrane_1 crane = Engine.CreateSceneObject("Crane1", taina.transform.Find("Focus")).AddComponent<FocusCrane_1>();
		for (int i = 1; i <= 3; i++)
			Engine.CreateSceneObject("Page" + i, crane.transform.Find("Cont")).AddComponent<FocusCarnetPage_1>();
		Fog(TestLevel.AddScene<WoodruffSceneLevel1>(level, 3, ("Intro", typeof(IntroWoodruff_1)),
			("Window1", typeof(Window_1)), ("Window2", typeof(Window_1)), ("Window3", typeof(Window_1)), ("Window4", typeof(Window_1))));
		Boot(level);
		// Clues are registered only after Boot, since Token reads the level and token lists from
		// R.get. TokenArchaeology stays locked for the plaque to unlock.
		Token("TokenArchaeology", 0);
		Token("TokenSkull", 0);
		R.get.tokenManager.UnlockTokenOnScene("TokenSkull", "", 0);
		Enter(taina);
		// The runs and presses carry the intro through, and the freezeAction check makes sure the
		// player has control before the level is handed back.
		Engine.Run(6f);
		Next();
		Next();
		Next();
		Engine.Run(1f);
		Assert.False(level.freezeAction);
		return level;
	}

	/// <summary>A level of the given ID with one scene, open from the start; boot it with Boot.</summary>
	public static PlayLevel Level(int id, int plans, params (string, Type)[] objects)
	{
		PlayLevel level = TestLevel.MakeLevel<PlayLevel>();
		// The ID sets the LevelN prefix the line IDs need, such as Level3 for the close-up test.
		level.ID = id;
		Fog(TestLevel.AddScene<Scene>(level, plans, objects));
		return level;
	}

	public static void Boot(Level level, params LineData[] lines)
	{
		// Lines go in before the boot, so they are in listSceneData from the start; the 3.5
		// seconds that follow give the boot its frames before the caller goes on.
		Lines(level, lines);
		TestLevel.BootLevel();
		Engine.Run(3.5f);
	}

	/// <summary>A fog sphere that shows the whole scene on each of its plans.</summary>
	public static void Fog(Scene scene)
	{
		FogManager fog = scene.transform.Find("Fog").GetComponent<FogManager>();
		// Switching the component off and on makes Unity call any OnDisable and OnEnable it has
		// again, now with the new sphere in listSpheres.
		fog.listSpheres.Add(Engine.CreateSceneObject("Sphere", fog.transform).transform);
		fog.enabled = false;
		fog.enabled = true;
		foreach (Plan plan in scene.GetComponentsInChildren<Plan>())
		{
			// Each plan gets a 1000-unit fog sphere, and listFogMap gains one default entry for
			// each plan.
			plan.listFog.Add(new FogSphereData { scale = Vector3.one * 1000 });
			scene.listFogMap.Add(new List<FogSphereData> { new FogSphereData() });
		}
	}

	/// <summary>A close-up of the scene with the given clickable actions.</summary>
	public static Focus Focus(Scene scene, string name, params string[] actions)
	{
		Focus focus = Engine.CreateSceneObject(name, scene.transform.Find("Focus")).AddComponent<Focus>();
		foreach (string action in actions)
			Engine.CreateSceneObject(action, focus.transform.Find("Cont")).AddComponent<ActionFocus>().actionID = action;
		return focus;
	}

	/// <summary>A clue of the scene, as TokenManager.Init adds those it loads.</summary>
	public static Token Token(string name, int sceneID)
	{
		Token token = Engine.CreateSceneObject(name).AddComponent<Token>();
		// The clue's scene is the name of the scene at that index, and the clue goes into both the
		// per-scene list and the by-name dictionary.
		token.scene = R.get.level.listScenes[sceneID].name;
		R.get.tokenManager.listTokens[sceneID].Add(token);
		R.get.tokenManager.dicoTokens[name] = token;
		token.Init(null);
		return token;
	}

	/// <summary>Clicks a scene on the map, as the player does once the map lets it be clicked.</summary>
	public static void Enter(Scene scene)
	{
		Collider col = scene.transform.Find("ColliderMap").GetComponent<Collider>();
		// A scene not yet opened on the map fails here, rather than a click being ignored and a
		// later check failing.
		Assert.True(col.enabled);
		Engine.Click(col.gameObject);
		Engine.Run(2f);
		Assert.Same(scene, R.get.level.currentScene);
	}

	public static string Dialog() => R.get.ui.dialogBox.transform.Find("Text").GetComponent<TextMeshPro>().text;

	public static void Next()
	{
		// Space advances a dialog line, and half a second lets the next one start.
		Engine.PressKey(KeyCode.Space);
		Engine.Run(0.5f);
	}

	public static void Click(Component c)
	{
		// The 1.5 seconds give the click's reaction, such as mind mode opening, time to run before
		// the next check.
		Engine.Click(c.gameObject);
		Engine.Run(1.5f);
	}

	public static void End()
	{
		// The hook is removed before the assert, so a failing test leaves no hook on the shared
		// Debug for the next one.
		Debug.logged = null;
		Assert.Empty(errors);
	}
}

/// <summary>A level whose first scene is open from the start, as each level opens its first.</summary>
public class PlayLevel : Level
{
	public override void Init()
	{
		base.Init();
		// Only listScenes[0] is opened, after base.Init, so Enter can click it without a level
		// script opening it.
		listScenes[0].activated = true;
	}
}

[Collection("Engine")]
public class LevelPlayTests
{
	[Fact]
	public void IntroDialogueShowsEachLineUntilDismissedThenFreesTheLevel()
	{
		Play.Begin();
		Level5 level = Play.Level5();
		Play.Boot(level,
			Play.Line("Level5_TainaSceneLevel5_Intro+0", "Taina", "Here we are."),
			Play.Line("Level5_TainaSceneLevel5_Intro+1", "NONE", "The wind rises."));
		Play.Enter(level.sceneTaina);

		DialogBox box = R.get.ui.dialogBox;
		Assert.Equal("Here we are.", Play.Dialog());
		Assert.True(level.freezeAction);

		Engine.Click(box.gameObject);
		Engine.Run(0.5f);
		Assert.Equal("The wind rises.", Play.Dialog());
		// levelState stays 0 while an intro line is on screen and reads 1 once the last one is
		// dismissed.
		Assert.Equal(0, level.levelState);

		Play.Next();
		Assert.False(box.GetComponent<Collider>().enabled);
		Assert.Equal(1, level.levelState);
		Assert.False(level.freezeAction);
		Play.End();
	}

	[Fact]
	public void WoodruffsIntroShowsEachOfItsLinesOnePressALineThenMovesTheLevelOn()
	{
		Play.Begin();
		Level2 level = TestLevel.MakeLevel<Level2>();
		Play.Fog(TestLevel.AddScene<TainaSceneLevel2>(level, 3, ("Taina", typeof(Taina_2)), ("Intro", typeof(IntroTaina_2)), ("Caisse", typeof(Caisse_2))));
		Play.Fog(TestLevel.AddScene<WoodruffSceneLevel2>(level, 3, ("Woodruff", typeof(Woodruff_2)), ("Intro", typeof(IntroWoodruff_2))));
		Play.Boot(level,
			Play.Line("Level2_WoodruffSceneLevel2_Intro+0", "Woodruff", "Welcome aboard."),
			Play.Line("Level2_WoodruffSceneLevel2_Intro+1", "Woodruff", "Mind the ice."),
			Play.Line("Level2_WoodruffSceneLevel2_Intro+2", "NONE", "The ship creaks."));
		// Woodruff's scene is opened by the level call, and 2 seconds pass before its map collider
		// is clicked.
		level.OpenWoodruff();
		Engine.Run(2f);
		Play.Enter(level.sceneWoodruff);
		Engine.Run(1f);

		Assert.Equal("Welcome aboard.", Play.Dialog());
		Play.Next();
		Assert.Equal("Mind the ice.", Play.Dialog());
		Play.Next();
		Assert.Equal("The ship creaks.", Play.Dialog());
		// The state reads WOODRUFF_OPENED until the last line is dismissed, then WOODRUFF_INTRO.
		Assert.Equal(Level2.WOODRUFF_OPENED, level.levelState);
		Play.Next();
		Assert.Equal(Level2.WOODRUFF_INTRO, level.levelState);
		Assert.False(level.freezeAction);
		Play.End();
	}

	[Fact]
	public void FirstStudyOfTheCarvingOpensWoodruffsSceneOnTheMapAndLeavesTheViewToIt()
	{
		// The objective JSON names the objective, its level and its scene; Peter's intro is marked
		// done before boot.
		Play.Begin("{ \"ID\": \"Level4_ObserveRock\", \"level\": 4, \"scene\": \"PeterSceneLevel4\" }");
		Level4 level = TestLevel.MakeLevel<Level4>();
		Play.Fog(TestLevel.AddScene<PeterSceneLevel4>(level, 5, ("Peter", typeof(Peter_4)), ("Intro", typeof(IntroPeter_4)),
			("Petro1", typeof(Petro_4)), ("Petro2", typeof(Petro_4)), ("Petro3", typeof(Petro_4)), ("Petro4", typeof(Petro_4)), ("Geiger", typeof(Geiger_4))));
		Play.Fog(TestLevel.AddScene<WoodruffSceneLevel4>(level, 3, ("Woodruff", typeof(Woodruff_4)), ("Intro", typeof(IntroWoodruff_4))));
		level.okIntroPeter = true;
		Play.Boot(level, Play.Line("Level4_PeterSceneLevel4_Peter_TokenPetroglyphs+0", "Peter", "We must study this carving."));
		Play.Token("TokenPetroglyphs", 0);
		R.get.tokenManager.UnlockTokenOnScene("TokenPetroglyphs", "", 0);
		Play.Enter(level.scenePeter);
		// A click on Peter opens mind mode, where the clue's icon sits under
		// CircleToken/InnerCircle; the talk plays the line given to Boot.
		Play.Click(level.scenePeter.dicoCharacters["Peter"]);
		Play.Click(R.get.ui.mindMode.transform.Find("CircleToken/InnerCircle/TokenPetroglyphs"));
		Assert.Equal("We must study this carving.", Play.Dialog());
		Play.Next();
		Engine.Run(2f);
		Assert.True(level.objs.GetObj("Level4_ObserveRock").completed);
		Assert.True(level.okOpenedWoodruff);
		Assert.True(level.map.isOn);
		// The token's end leaves the map in charge: the view stays still and the level frozen.
		Assert.True(R.get.cameraManager.frozenMouseMove);
		Assert.True(level.freezeAction);
		Play.End();
	}

	[Fact]
	public void EscapeOpensAndClosesTheEscapeMenuInALevel()
	{
		Play.Begin();
		Level5 level = Play.Level5();
		Play.Boot(level);
		Engine.PressKey(KeyCode.Escape);
		Engine.Run(0.5f);
		Assert.True(R.get.ui.escapeMenu.isOn);
		Engine.PressKey(KeyCode.Escape);
		Engine.Run(0.5f);
		Assert.False(R.get.ui.escapeMenu.isOn);
		Play.End();
	}

	[Fact]
	public void Level5StepPlacesWhatBothScenesNameForIt()
	{
		Play.Begin();
		Level5 level = Play.Level5();
		Play.Boot(level);
		Assert.True(level.scenePeter.dicoInteractions["Rocks"].IsActive());
		// Setting PETER_NUNA_PICTURE places objects in both scenes. Taina's second plan opens, she
		// moves under TainaHolder, the jeep ray and Peter's camera hide, the suitcase camera
		// shows, Rocks goes inactive and Peter is set for his camp.
		level.SetState(Level5.PETER_NUNA_PICTURE);

		Assert.True(level.sceneTaina.listPlans[1].activated);
		Assert.Same(level.sceneTaina.transform.Find("Objects/TainaHolder"), level.sceneTaina.dicoCharacters["Taina"].transform.parent);
		Assert.False(level.sceneTaina.transform.Find("Objects/JeepW/ray1").gameObject.activeSelf);
		Assert.False(level.scenePeter.transform.Find("Objects/Camera").gameObject.activeSelf);
		Assert.True(level.scenePeter.transform.Find("Objects/SuitcaseCamera").gameObject.activeSelf);
		Assert.False(level.scenePeter.dicoInteractions["Rocks"].IsActive());
		Assert.True(level.shouldSetPeterOnCampV2);

		// The second call must leave PETER_NUNA_PICTURE in place.
		level.SetState(Level5.PETER_OPENED);
		Assert.Equal(Level5.PETER_NUNA_PICTURE, level.levelState);
		Play.End();
	}

	[Fact]
	public void ActionClickedInAFocusReachesTheCharactersFocusCoroutine()
	{
		Play.Begin();
		PlayLevel level = Play.Level(3, 1, ("William", typeof(William_3)));
		Scene scene = level.GetComponentInChildren<Scene>();
		Play.Focus(scene, "Suluk", "Feet", "Hands");
		Play.Boot(level, Play.Line("Level3_Scene_William_TokenDiagnostic_Feet+0", "William", "His feet are frozen."));
		Play.Token("TokenDiagnostic", 0);
		R.get.tokenManager.UnlockTokenOnScene("TokenDiagnostic", "", 0);
		Play.Enter(scene);

		Play.Click(scene.dicoCharacters["William"]);
		Play.Click(R.get.ui.mindMode.transform.Find("CircleToken/InnerCircle/TokenDiagnostic"));
		// The presses and runs take the clue talk on to the Suluk close-up, whose Feet collider
		// must then take clicks.
		Play.Next();
		Engine.Run(1f);
		Play.Next();
		Engine.Run(1f);
		Focus focus = R.get.ui.currentFocus;
		Collider feet = focus.transform.Find("Cont/Feet").GetComponent<Collider>();
		Collider hands = focus.transform.Find("Cont/Hands").GetComponent<Collider>();
		Assert.True(feet.enabled);

		Play.Click(feet);
		Assert.Equal("His feet are frozen.", Play.Dialog());
		// While Feet's line plays, the other action is shut; once the line is dismissed, Feet is
		// spent and Hands opens.
		Assert.False(hands.enabled);
		Play.Next();
		Assert.False(feet.enabled);
		Assert.True(hands.enabled);
		Play.End();
	}

	[Fact]
	public void ViewpointButtonsTurnPastTheEndsOfALoopedTrack()
	{
		Play.Begin();
		PlayLevel level = Play.Level(3, 3);
		Scene scene = level.GetComponentInChildren<Scene>();
		scene.basePlanID = 2;
		scene.listTransformMap.Add(new FogSphereData { position = Vector3.right });
		scene.listTransformMap.Add(new FogSphereData { position = Vector3.up });
		scene.transform.Find("DollyTrack").GetComponent<Cinemachine.CinemachinePath>().m_Looped = true;
		Play.Boot(level);
		UIManager ui = R.get.ui;
		// The map's colour is written as hex.
		Assert.Equal(new Color(0x1C / 255f, 0x21 / 255f, 0x2D / 255f), R.get.cameraManager.cameraMain.backgroundColor);
		// Wired by hand here, so each rotate button runs the UI's next or previous plan handler.
		ui.buttonRotateRight.callback.AddListener(ui.ClickNextPlan);
		ui.buttonRotateLeft.callback.AddListener(ui.ClickPreviousPlan);
		Play.Enter(scene);
		Assert.Equal(2, scene.currentPlanID);

		Assert.True(ui.buttonRotateRight.col.enabled);
		// From plan 2, the right button wraps to plan 0 while the dolly position reads 3, past the
		// last plan index, as the looped track allows. The scene sits at the origin.
		Play.Click(ui.buttonRotateRight);
		Assert.False(R.get.cameraManager.onChangePlan);
		Assert.Equal(0, scene.currentPlanID);
		Assert.Equal(3, scene.cameraDollyPos);
		Assert.Equal(Vector3.zero, scene.transform.position);

		Assert.True(ui.buttonRotateLeft.col.enabled);
		// Left from plan 0 wraps back to plan 2 at dolly position 2, and the scene moves to
		// Vector3.up.
		Play.Click(ui.buttonRotateLeft);
		Assert.Equal(2, scene.currentPlanID);
		Assert.Equal(2, scene.cameraDollyPos);
		Assert.Equal(Vector3.up, scene.transform.position);
		Play.End();
	}

	[Fact]
	public void PhoneClueCompletesItsObjectiveOpensPetersSceneOnTheMapAndShowsOnTheConstellation()
	{
		Play.Begin("{ \"ID\": \"Level5_ViewFilm\", \"level\": 5, \"scene\": \"TainaSceneLevel5\" }, "
			+ "{ \"ID\": \"Level5_StealCamera\", \"level\": 5, \"scene\": \"PeterSceneLevel5\" }");
		Level5 level = Play.Level5();
		Transform constellation = level.transform.Find("Obj/Constellation");
		// The constellation dots carry the objective IDs given to Begin, and the link joins
		// ViewFilm to StealCamera.
		DotObjective view = Engine.CreateSceneObject("ViewFilm", constellation.Find("Dots")).AddComponent<DotObjective>();
		DotObjective steal = Engine.CreateSceneObject("StealCamera", constellation.Find("Dots")).AddComponent<DotObjective>();
		view.ID = "Level5_ViewFilm";
		steal.ID = "Level5_StealCamera";
		LinkObjective link = Engine.CreateSceneObject("Link", constellation.Find("Links")).AddComponent<LinkObjective>();
		link.startPoint = view;
		link.endPoint = steal;
		Play.Boot(level, Play.Line("Level5_TainaSceneLevel5_Intro+0", "Taina", "My phone.", TokenActionType.Add, "TokenPhone"));
		Play.Token("TokenPhone", 0);
		Play.Enter(level.sceneTaina);
		Engine.Run(1f);
		Play.Next();
		// After the intro line, which adds TokenPhone, only the first objective is active.
		Assert.True(view.obj.activated);
		Assert.False(steal.obj.activated);

		Play.Click(level.sceneTaina.dicoCharacters["Taina"]);
		Play.Click(R.get.ui.mindMode.transform.Find("CircleToken/InnerCircle/TokenPhone"));
		Play.Next();
		Engine.Run(1.5f);
		Assert.Equal("Phone(Clone)", R.get.ui.currentFocus.name);
		Play.Next();
		Engine.Run(2f);
		Assert.True(view.obj.completed);
		Assert.True(steal.obj.activated);
		Assert.True(level.map.isOn);
		// Leaving the close-up completes ViewFilm, activates StealCamera, opens the map and moves
		// the level to PETER_OPENED.
		Assert.Equal(Level5.PETER_OPENED, level.levelState);

		Play.Enter(level.scenePeter);
		Engine.Run(1f);
		Play.Next();
		Assert.False(level.freezeAction);
		// The objective button is wired by hand like the rotate buttons. In the objective menu the
		// completed dot is half transparent and the active one opaque.
		R.get.ui.buttonObj.callback.AddListener(R.get.ui.ClickButtonObj);
		Assert.True(R.get.ui.buttonObj.col.enabled);
		Play.Click(R.get.ui.buttonObj);
		Assert.True(R.get.audio.sounds["LoopObjMenu"].isPlaying);
		Assert.Equal(0.5f, U.GetAlpha(view.GetComponent<SpriteRenderer>()), 3);
		Assert.Equal(1f, U.GetAlpha(steal.GetComponent<SpriteRenderer>()), 3);
		Play.End();
	}

	[Fact]
	public void ClosedSceneLeavesTheMapAndTheOtherSceneComesBackWithItsCharacters()
	{
		Play.Begin();
		Level5 level = Play.Level5();
		// Taina's rest animation is set before boot, so her return to her scene can be checked
		// against it.
		level.transform.Find("TainaSceneLevel5/Objects/Taina").GetComponent<Taina_5>().baseAnim = "Sitting_idle";
		Play.Boot(level);
		InteractiveCharacter taina = level.sceneTaina.dicoCharacters["Taina"];
		Play.Enter(level.sceneTaina);
		Play.Next();
		level.OpenPeter();
		Engine.Run(2f);
		Play.Enter(level.scenePeter);
		Engine.Run(1f);
		Play.Next();
		// Entering Peter's scene moves Taina's away to (-300, 100, 0); entering hers later moves
		// Peter's there.
		Assert.Equal(new Vector3(-300, 100, 0), level.sceneTaina.transform.position);

		level.ClosePeter();
		Engine.Run(2f);
		Collider peterOnMap = level.scenePeter.transform.Find("ColliderMap").GetComponent<Collider>();
		Assert.False(peterOnMap.enabled);
		// The engine's animator starts over while its scene is away.
		taina.animator.currentState = "";
		Play.Enter(level.sceneTaina);
		Assert.Equal(new Vector3(-300, 100, 0), level.scenePeter.transform.position);
		// Her animator is back in her base animation after its state was blanked.
		Assert.Equal("Sitting_idle", taina.animator.currentState);
		Play.End();
	}

	[Fact]
	public void ClickedPlaqueGivesItsClue()
	{
		Play.Begin();
		Level1 level = Play.Level1();
		// A click on the plaque unlocks TokenArchaeology, which Level1 left locked, and frees the
		// level afterwards.
		Play.Click(level.currentScene.dicoInteractions["Plaque"]);
		Engine.Run(1f);
		Assert.True(R.get.tokenManager.IsTokenUnlocked("TokenArchaeology"));
		Assert.False(level.freezeAction);
		Play.End();
	}

	[Fact]
	public void ClickedPageOfTheCraneCloseUpComesToTheFront()
	{
		Play.Begin();
		Level1 level = Play.Level1();
		Play.Click(level.currentScene.dicoCharacters["Taina"]);
		Play.Click(R.get.ui.mindMode.transform.Find("CircleToken/InnerCircle/TokenSkull"));
		Play.Next();
		Engine.Run(1.5f);
		FocusCarnetPage_1 page = R.get.ui.currentFocus.transform.Find("Cont/Page2").GetComponent<FocusCarnetPage_1>();
		Assert.True(page.col.enabled);
		Play.Click(page);
		// A clicked page is expected at sorting order 2, in front of the other pages.
		Assert.Equal(2, page.group.sortingOrder);
		Play.End();
	}
}
