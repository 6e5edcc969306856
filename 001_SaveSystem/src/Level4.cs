/*
 * Holds the progress flags and choices for level 4 and applies them to its two scenes: Peter's
 * scene at listScenes[0] and Woodruff's at listScenes[1]. Dialogues and objects call these
 * setters; most of them set a flag and then drive the matching scene. The FromSave variants
 * rebuild the same state when a save is loaded. Where they differ from the live calls, they use
 * the scene's own FromSave methods or leave out the map display and the scene-button notification.
 * Init must run before any setter, because it assigns scenePeter and sceneWoodruff.
 */
using UnityEngine;

public class Level4 : Level
{
    /// <summary>
    /// Set in Init by casting listScenes[0] and listScenes[1]. The as cast leaves a field null if
    /// that entry is of another scene type.
    /// </summary>
    [HideInInspector] public PeterSceneLevel4 scenePeter;
    [HideInInspector] public WoodruffSceneLevel4 sceneWoodruff;

    /// <summary>
    /// Holds the index of the tree chosen through SelectTree; Init sets it to -1, meaning no tree
    /// has been chosen yet. Peter_4 compares it with 2 to pick its petroglyph dialogue.
    /// </summary>
    public int currentTree;

    #region Level vars
    public bool okIntroPeter, okCameraPeter, okFilmsPeter, okTentOpen, okPeterMissionOfficer, okOpenedWoodruff, okIntroWoodruff,
    okSymbolsOnWoodruff, okIntroWoodruffCarving, okIntroWoodruffLumberjacks;
    /// <summary>
    /// Holds the carving pattern name set by SetPatternRock. Peter_4 checks it against "Rudder".
    /// </summary>
    public string currentPattern;
    public bool okToChopTree, okFoundAnchor, okFoundRudder, okFoundCannon, okFoundTree,
    okClosePeter, okWoodruffOnFire, okIntroWoodruffFire, okShardFire1, okShardFire2, okShardFire3;
    #endregion

    public override void Init()
    {
        // ID is assigned before base.Init runs, so anything base.Init reads from it already sees
        // 4.
        ID = 4;
        base.Init();

        // Only Peter's scene starts out available. Woodruff's scene is switched on later by
        // OpenWoodruff or OpenWoodruffFromSave.
        listScenes[0].activated = true;
        listScenes[1].activated = false;
        scenePeter = listScenes[0] as PeterSceneLevel4;
        sceneWoodruff = listScenes[1] as WoodruffSceneLevel4;
        currentTree = -1;
    }

    public override void StartGame()
    {
        // On a fresh start the player begins in scene 0 (Peter's) on plan 0, set before the base
        // class starts the game.
        hasStarted = true;
        currentSceneID = 0;
        listScenes[currentSceneID].basePlanID = 0;
        base.StartGame();
    }

    #region Peter private
    public void SetOkIntroPeter()
    {
        okIntroPeter = true;
    }

    public void SetOkCameraPeter()
    {
        okCameraPeter = true;
        scenePeter.ShowCamera();
    }

    /// <summary>
    /// This is the save-load path. Besides showing the camera, it puts the suitcase straight into
    /// its opened state. On the live path, Peter_4 gets that state by calling
    /// scenePeter.OpenSuitcase before SetOkCameraPeter.
    /// </summary>
    public void SetOkCameraPeterFromSave()
    {
        Debug.Log("SET OK CAMERA FROM SAVE");
        okCameraPeter = true;
        scenePeter.ShowCamera();
        scenePeter.OpenSuitcaseFromSave();
    }

    /// <summary>
    /// Called from Mike_4 after the tent dialogue. Setting this flag switches the other characters'
    /// tent replies to the "TokenTent_Opened" dialogue.
    /// </summary>
    public void SetOkTentOpened()
    {
        okTentOpen = true;
        scenePeter.OpenTent();
    }

    public void SetOkTentOpenedFromSave()
    {
        okTentOpen = true;
        scenePeter.OpenTentFromSave();
    }

    public void SetOkFilmsPeter()
    {
        okFilmsPeter = true;
    }

    /// <summary>
    /// Reached from Peter_4 when the Geiger token is used after both the camera and the films have
    /// been found.
    /// </summary>
    public void SetOkPeterMissionOfficer()
    {
        okPeterMissionOfficer = true;
        scenePeter.OpenPlansAfterPeterOfficer();
    }

    public void SetOkPeterMissionOfficerFromSave()
    {
        okPeterMissionOfficer = true;
        scenePeter.OpenPlansAfterPeterOfficerFromSave();
    }
    #endregion

    #region Woodruff private
    public void SetOkIntroWoodruff()
    {
        okIntroWoodruff = true;
    }

    public void SetOkIntroWoodruffCarving()
    {
        okIntroWoodruffCarving = true;
    }

    public void SetOkIntroWoodruffLumberjacks()
    {
        okIntroWoodruffLumberjacks = true;
    }
    #endregion

    public void SetOkSymbolsOnWoodruff()
    {
        okSymbolsOnWoodruff = true;
        sceneWoodruff.OpenPlansAfterSymbolsWoodruff();
    }
    /// <summary>
    /// Records the chosen carving and passes it to both scenes. The live call also flags the scene
    /// button with a notification, which SetPatternRockFromSave leaves out.
    /// </summary>
    public void SetPatternRock(string pattern)
    {
        currentPattern = pattern;
        scenePeter.SetPatternRock(pattern);
        sceneWoodruff.SetJosephusOnCarving();
        R.get.ui.buttonScene.SetNotif(true, true);
    }
    public void SetPatternRockFromSave(string pattern)
    {
        currentPattern = pattern;
        scenePeter.SetPatternRock(pattern);
        sceneWoodruff.SetJosephusOnCarving();
    }

    public void SetOkToChopTree()
    {
        okToChopTree = true;
        sceneWoodruff.SetOnChopTree();
    }

    public void SetOkFoundRudder()
    {
        okFoundRudder = true;
    }

    public void SetOkFoundAnchor()
    {
        okFoundAnchor = true;
    }

    public void SetOkFoundCannon()
    {
        okFoundCannon = true;
    }

    /// <summary>
    /// Finding the tree also calls DeactivateAllTrees on Woodruff's scene; the save variant uses
    /// DeactivateAllTreesFromSave instead.
    /// </summary>
    public void SetOkFoundTree()
    {
        okFoundTree = true;
        sceneWoodruff.DeactivateAllTrees();
    }

    public void SetOkFoundTreeFromSave()
    {
        okFoundTree = true;
        sceneWoodruff.DeactivateAllTreesFromSave();
    }

    public void SetOkWoodruffOnFire()
    {
        okWoodruffOnFire = true;
        sceneWoodruff.SetOnFire();
    }

    /// <summary>
    /// Locks the four search tokens and deactivates the Anchor, Tree1 to Tree3 and Cannon
    /// interactions, looked up by key in sceneWoodruff.dicoInteractions; indexing a key that is not
    /// present throws KeyNotFoundException. The save variant below performs exactly the same steps.
    /// </summary>
    public void SetOkIntroWoodruffFire()
    {
        okIntroWoodruffFire = true;
        R.get.tokenManager.LockToken("TokenTree");
        R.get.tokenManager.LockToken("TokenCannon");
        R.get.tokenManager.LockToken("TokenRudder");
        R.get.tokenManager.LockToken("TokenAnchor");
        sceneWoodruff.dicoInteractions["Anchor"].Deactivate();
        sceneWoodruff.dicoInteractions["Tree1"].Deactivate();
        sceneWoodruff.dicoInteractions["Tree2"].Deactivate();
        sceneWoodruff.dicoInteractions["Tree3"].Deactivate();
        sceneWoodruff.dicoInteractions["Cannon"].Deactivate();
    }

    public void SetOkIntroWoodruffFireFromSave()
    {
        okIntroWoodruffFire = true;
        R.get.tokenManager.LockToken("TokenTree");
        R.get.tokenManager.LockToken("TokenCannon");
        R.get.tokenManager.LockToken("TokenRudder");
        R.get.tokenManager.LockToken("TokenAnchor");
        sceneWoodruff.dicoInteractions["Anchor"].Deactivate();
        sceneWoodruff.dicoInteractions["Tree1"].Deactivate();
        sceneWoodruff.dicoInteractions["Tree2"].Deactivate();
        sceneWoodruff.dicoInteractions["Tree3"].Deactivate();
        sceneWoodruff.dicoInteractions["Cannon"].Deactivate();
    }

    /// <summary>
    /// Passes the chosen tree index to both scenes so they agree on it, then notifies the scene
    /// button. SelectTreeFromSave skips the notification.
    /// </summary>
    public void SelectTree(int tree)
    {
        currentTree = tree;
        sceneWoodruff.SelectTree(currentTree);
        scenePeter.SelectTree(currentTree);
        R.get.ui.buttonScene.SetNotif(true, true);
    }

    public void SelectTreeFromSave(int tree)
    {
        currentTree = tree;
        sceneWoodruff.SelectTree(currentTree);
        scenePeter.SelectTree(currentTree);
    }

    public void SetOkShardFire1()
    {
        okShardFire1 = true;
    }

    public void SetOkShardFire2()
    {
        okShardFire2 = true;
    }

    public void SetOkShardFire3()
    {
        okShardFire3 = true;
    }

    #region Opening / closing Scenes
    /// <summary>
    /// Makes Woodruff's scene available and shows the map with an OpenScene request for scene 1.
    /// Peter_4 calls this the first time the rock is observed.
    /// </summary>
    public void OpenWoodruff()
    {
        okOpenedWoodruff = true;
        sceneWoodruff.activated = true;
        R.get.level.map.Show(new MapParam(MapParamType.OpenScene, 1));
    }

    public void OpenWoodruffFromSave()
    {
        okOpenedWoodruff = true;
        sceneWoodruff.activated = true;
    }

    /// <summary>
    /// Ends Peter's scene: marks it closed and deactivates it, sets Woodruff's scene on fire
    /// through SetOkWoodruffOnFire, then shows the map with a CloseScene request for scene 0.
    /// </summary>
    public void ClosePeter()
    {
        okClosePeter = true;
        scenePeter.activated = false;
        SetOkWoodruffOnFire();
        Debug.Log("OkWoodruffOnFire is now true");
        R.get.level.map.Show(new MapParam(MapParamType.CloseScene, 0));
    }

    /// <summary>
    /// Sets the same state as ClosePeter, without the log message and the map display.
    /// </summary>
    public void ClosePeterFromSave()
    {
        okClosePeter = true;
        scenePeter.activated = false;
        SetOkWoodruffOnFire();
    }

    /// <summary>
    /// Last step of the level: deactivates Woodruff's scene and opens the map with an EndLevel
    /// request. No progress flag is set here.
    /// </summary>
    public void CloseWoodruff()
    {
        sceneWoodruff.activated = false;
        R.get.level.map.Show(new MapParam(MapParamType.EndLevel, 1));
    }
    #endregion
}
