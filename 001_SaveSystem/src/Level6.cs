/*
 * Holds level 6's shared state: the four scenes, the progress flags, the Taina lighting counter
 * and an ordered levelState. Interactions call the SetOk methods, which set a flag and often
 * change a scene. The FromSave variants restore the same result without animation. SetState only
 * moves levelState forward and tells the scenes. Closing all three of the Woodruff, Peter and
 * Taina scenes opens the Anirniq ending scene. After the ending, EndLevel saves the game and loads
 * the next cutscene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level6 : Level
{
    #region variables

    /// <summary>
    /// Typed views of listScenes[0] to [3], assigned in Init after base.Init has run.
    /// </summary>
    public TainaSceneLevel6 sceneTaina { get; private set; }
    public PeterSceneLevel6 scenePeter { get; private set; }
    public WoodruffSceneLevel6 sceneWoodruff { get; private set; }
    public AnirniqSceneLevel6 sceneAnirniq { get; private set; }

    [HideInInspector] public bool okIntroPeter = false;
    [HideInInspector] public bool okIntroTaina = false;
    [HideInInspector] public bool okPeterCamera = false;
    /// <summary>
    /// Headlights_6 reads these three shard flags together to decide when TokenDarkness is
    /// complete.
    /// </summary>
    [HideInInspector] public bool okShardFromLamp = false;
    [HideInInspector] public bool okShardFromTent = false;
    [HideInInspector] public bool okShardFromHeadlights = false;
    [HideInInspector] public bool okBearOnWoodruf = false;
    [HideInInspector] public bool okFearOnWoodruf = false;
    [HideInInspector] public bool okPlan2Taina = false;
    [HideInInspector] public bool okSammyFire = false;
    [HideInInspector] public bool okTainaCrying = false;
    /// <summary>
    /// Peter_6 unlocks TokenFlame once all three flame flags are true.
    /// </summary>
    [HideInInspector] public bool okFlamePeter = false;
    [HideInInspector] public bool okFlameWoodruff = false;
    [HideInInspector] public bool okFlameTaina = false;
    [HideInInspector] public bool okIntroWoodruffDestroyed = false;
    [HideInInspector] public bool okIntroPeterDestroyed = false;
    [HideInInspector] public bool okIntroTainaDestroyed = false;
    [HideInInspector] public bool okCloseWoodruff = false;
    [HideInInspector] public bool okCloseTaina = false;
    [HideInInspector] public bool okClosePeter = false;
    [HideInInspector] public bool okReubenMateriel = false;

    [HideInInspector] public bool okPeterEnding = false;
    [HideInInspector] public bool okWoodruffEnding = false;
    [HideInInspector] public bool okTainaEnding = false;

    /// <summary>
    /// Counts shards taken in Taina's scene. Each shard setter adds 1 and passes the new value to
    /// the scene lighting, so it runs from 0 to 3 when each shard is set once. Calling a setter
    /// again raises it further.
    /// </summary>
    [HideInInspector] public int tainaLightState = 0;

    /// <summary>
    /// Only rises, through SetState or SetStateFromSave. The constants below are its ordered
    /// values, so checks such as savedLevelState &lt; DESTROYED depend on this ordering.
    /// </summary>
    [HideInInspector] public int levelState = 0;
    public const int WOODRUFF_BASE = 0;
    public const int WOODRUFF_OK_INTRO = 1;
    public const int WOODRUFF_OK_INTRO_2 = 2;
    public const int TAINA_PETER_OPENED = 3;
    public const int TRYING_TO_SHOOT = 4;
    public const int DESTROYED = 5;
    public const int ENDING = 6;
    public const int ENDING_OK_INTRO = 7;
    public enum LevelState { Discussion2 = WOODRUFF_OK_INTRO_2, Destruction = DESTROYED }

    #endregion

    #region base methods

    public override void Init()
    {
        ID = 6;

        base.Init();

        // Only the scene at index 2 (Woodruff) starts open. OpenPeterAndTaina opens Peter and
        // Taina, and GoToEndingScene opens Anirniq.
        listScenes[0].activated = false;
        listScenes[1].activated = false;
        listScenes[2].activated = true;
        listScenes[3].activated = false;

        sceneTaina = listScenes[0] as TainaSceneLevel6;
        scenePeter = listScenes[1] as PeterSceneLevel6;
        sceneWoodruff = listScenes[2] as WoodruffSceneLevel6;
        sceneAnirniq = listScenes[3] as AnirniqSceneLevel6;
    }

    public override void StartGame()
    {
        hasStarted = true;

        // Play begins in scene 2, the only one activated in Init; this is set before
        // base.StartGame runs.
        currentSceneID = 2;

        base.StartGame();
    }

    #endregion

    #region scenes info

    /// <summary>
    /// Ignores any state not above the current one, so states are never revisited. Scenes receive
    /// only the target value. Going from TAINA_PETER_OPENED (3) straight to DESTROYED (5) calls
    /// each scene with 5 and never with TRYING_TO_SHOOT (4).
    /// </summary>
    public void SetState(int newState)
    {
        if (newState > levelState)
        {
            sceneTaina.SetOnState(newState);
            scenePeter.SetOnState(newState);
            sceneWoodruff.SetOnState(newState);
            sceneAnirniq.SetOnState(newState);

            levelState = newState;
        }
    }

    /// <summary>
    /// Same forward-only rule, used when loading a save. Taina, Peter and Woodruff use their
    /// FromSave handlers; Peter's, for example, skips the token locks and audio calls. The Anirniq
    /// scene gets its ordinary SetOnState.
    /// </summary>
    public void SetStateFromSave(int newState)
    {
        if (newState > levelState)
        {
            sceneTaina.SetOnStateFromSave(newState);
            scenePeter.SetOnStateFromSave(newState);
            sceneWoodruff.SetOnStateFromSave(newState);
            sceneAnirniq.SetOnState(newState);

            levelState = newState;
        }
    }

    /// <summary>
    /// Activates the Peter and Taina scenes, advances to TAINA_PETER_OPENED and shows scene 1
    /// opening on the map. The number 1 matches Peter's index in listScenes.
    /// </summary>
    public void OpenPeterAndTaina()
    {
        sceneTaina.activated = true;
        scenePeter.activated = true;

        SetState(TAINA_PETER_OPENED);

        R.get.level.map.Show(new MapParam(MapParamType.OpenScene, 1));
    }

    #endregion

    #region Peter

    public void SetOkIntroPeter()
    {
        okIntroPeter = true;
    }

    /// <summary>
    /// Besides setting the flag, this moves Peter onto the camera holder in the scene. Peter_6
    /// calls it partway through the TokenCamera dialog.
    /// </summary>
    public void SetOkPeterCamera()
    {
        okPeterCamera = true;
        scenePeter.SetPeterCamera();
    }

    #endregion

    #region Taina

    public void SetOkIntroTaina()
    {
        okIntroTaina = true;
    }

    /// <summary>
    /// Each shard turns its light source off and fades the lighting over 0.5 s to the counter's
    /// value. For example, the first shard taken moves the lighting to 1, whichever source it is.
    /// The FromSave variants jump there instantly, so loading rebuilds the same count.
    /// </summary>
    public void SetOkShardFromLamp()
    {
        tainaLightState += 1;

        okShardFromLamp = true;

        sceneTaina.TurnOffLamp();
        sceneTaina.ChangeLighting(tainaLightState, 0.5f);
    }

    public void SetOkShardFromLampFromSave()
    {
        tainaLightState += 1;

        okShardFromLamp = true;

        sceneTaina.TurnOffLamp();
        sceneTaina.ChangeLightingInstant(tainaLightState);

    }
    
    public void SetOkShardFromTent()
    {
        tainaLightState += 1;

        okShardFromTent = true;

        sceneTaina.TurnOffTent();
        sceneTaina.ChangeLighting(tainaLightState, 0.5f);
    }

    public void SetOkShardFromTentFromSave()
    {
        tainaLightState += 1;

        okShardFromTent = true;

        sceneTaina.TurnOffTent();
        sceneTaina.ChangeLightingInstant(tainaLightState);
    }

    public void SetOkShardFromHeadlights()
    {
        tainaLightState += 1;

        okShardFromHeadlights = true;

        sceneTaina.TurnOffHeadlights();
        sceneTaina.ChangeLighting(tainaLightState, 0.5f);
    }

    public void SetOkShardFromHeadlightsFromSave()
    {
        tainaLightState += 1;

        okShardFromHeadlights = true;

        sceneTaina.TurnOffHeadlights();
        sceneTaina.ChangeLightingInstant(tainaLightState);
    }

    #endregion 

    #region Woodruff

    public void SetOkFearOnWoodruff()
    {
        okFearOnWoodruf = true;
    }

    public void SetOkBearOnWoodruff()
    {
        okBearOnWoodruf = true;
    }

    #endregion

    #region Actions

    public void SetOkPlan2Taina()
    {
        okPlan2Taina = true;

        sceneTaina.OpenPlan2();
    }

    /// <summary>
    /// The live path animates Sammy lighting the fire; the FromSave version uses the instant
    /// variant.
    /// </summary>
    public void SetOkSammyFire()
    {
        okSammyFire = true;

        sceneTaina.SammyLitFire();
    }

    public void SetOkSammyFireFromSave()
    {
        okSammyFire = true;

        sceneTaina.SammyLitFireInstant();
    }

    public void SetOkReubenMateriel()
    {
        okReubenMateriel = true;
    }

    /// <summary>
    /// Unlike SetOkReubenMateriel, restoring from a save also puts Reuben in the "FireTry"
    /// animation.
    /// </summary>
    public void SetOkReubenMaterielFromSave()
    {
        okReubenMateriel = true;

        sceneWoodruff.dicoCharacters["Reuben"].SetCurrentAnim("FireTry");
    }
    
    #endregion

    #region Flames

    public void SetOkFlamePeter()
    {
        okFlamePeter = true;
    }

    public void SetOkFlameWoodruff()
    {
        okFlameWoodruff = true;
    }

    public void SetOkFlameTaina()
    {
        okFlameTaina = true;
    }

    #endregion

    #region Destroyed sequence

    public void SetOkIntroWoodruffDestroyed()
    {
        okIntroWoodruffDestroyed = true;
    }

    /// <summary>
    /// Restoring also snaps Woodruff into the look-around pose immediately.
    /// </summary>
    public void SetOkIntroWoodruffDestroyedFromSave()
    {
        okIntroWoodruffDestroyed = true;

        sceneWoodruff.WoodruffLookAroundImmediate();
    }

    public void SetOkIntroPeterDestroyed()
    {
        okIntroPeterDestroyed = true;
    }

    public void SetOkIntroTainaDestroyed()
    {
        okIntroTainaDestroyed = true;
    }

    #endregion

    #region closing after last visit

    public void SetOkCloseWoodruffFromSave()
    {
        sceneWoodruff.activated = false;
        okCloseWoodruff = true;
    }

    /// <summary>
    /// Each Close method deactivates its scene and sets its flag before testing all three. The last
    /// one closed therefore sees all three true, skips the close map and goes to the ending with
    /// its own index. Example: with Taina and Peter already closed, CloseWoodruff calls
    /// GoToEndingScene(2). The FromSave variants only set the state, without map or ending.
    /// </summary>
    public void CloseWoodruff()
    {
        sceneWoodruff.activated = false;
        okCloseWoodruff = true;

        if (okCloseWoodruff && okClosePeter && okCloseTaina)
        {
            GoToEndingScene(2);
            return;
        }

        R.get.level.map.Show(new MapParam(MapParamType.CloseScene, 2));
    }

    public void SetOkCloseTainaFromSave()
    {
        sceneTaina.activated = false;
        okCloseTaina = true;
    }

    public void CloseTaina()
    {
        sceneTaina.activated = false;
        okCloseTaina = true;

        if (okCloseWoodruff && okClosePeter && okCloseTaina)
        {
            GoToEndingScene(0);
            return;
        }

        R.get.level.map.Show(new MapParam(MapParamType.CloseScene, 0));
    }

    public void SetOkClosePeterFromSave()
    {
        scenePeter.activated = false;
        okClosePeter = true;
    }

    public void ClosePeter()
    {
        scenePeter.activated = false;
        okClosePeter = true;

        if (okCloseWoodruff && okClosePeter && okCloseTaina)
        {
            GoToEndingScene(1);
            return;
        }

        R.get.level.map.Show(new MapParam(MapParamType.CloseScene, 1));
    }

    #endregion

    #region Taina crying

    public void SetOkTainaCrying()
    {
        okTainaCrying = true;
    }

    /// <summary>
    /// savedLevelState picks the pose. A save at 4 seats Taina crying, while a save at DESTROYED
    /// (5) or later leaves her animation as it is.
    /// </summary>
    public void SetOkTainaCryingFromSave(int savedLevelState)
    {
        okTainaCrying = true;

        if (savedLevelState < DESTROYED)
        {
            sceneTaina.dicoCharacters["Taina"].SetCurrentAnim("Sitting_Crying");
        }
    }

    #endregion

    #region Ending

    /// <summary>
    /// Raises the state to ENDING and locks three tokens, passing 3 as the scene argument. It then
    /// opens the Anirniq scene and shows the ending map from the scene that closed last.
    /// </summary>
    public void GoToEndingScene(int lastScene)
    {
        // SetState ignores it if the level is already at or past ENDING.
        SetState(ENDING);

        R.get.tokenManager.LockTokenFromScene("TokenObjective", 3);
        R.get.tokenManager.LockTokenFromScene("TokenFear", 3);
        R.get.tokenManager.LockTokenFromScene("TokenBear", 3);

        sceneAnirniq.activated = true;

        R.get.level.map.Show(new MapParam(MapParamType.EndingAnirniq, lastScene));
    }

    /// <summary>
    /// Each ending setter also triggers the end-game animation on that character in the Anirniq
    /// scene. TainaEnd_6 and WoodruffEnd_6 test all three flags after setting their own.
    /// </summary>
    public void SetOkPeterEnding()
    {
        okPeterEnding = true;

        sceneAnirniq.dicoCharacters["Peter"].animator.SetTrigger("SetOnEndGame");
    }

    public void SetOkWoodruffEnding()
    {
        okWoodruffEnding = true;

        sceneAnirniq.dicoCharacters["Woodruff"].animator.SetTrigger("SetOnEndGame");
    }

    public void SetOkTainaEnding()
    {
        okTainaEnding = true;

        sceneAnirniq.dicoCharacters["Taina"].animator.SetTrigger("SetOnEndGame");
    }

    /// <summary>
    /// Actions, camera movement and the HUD are frozen first, so nothing can be triggered during
    /// the ten-second closing coroutine.
    /// </summary>
    public void EndLevel()
    {
        FreezeActions();
        R.get.cameraManager.FreezeMove();
        R.get.ui.HideHUD();

        StartCoroutine(AnimEndLevel());
    }

    /// <summary>
    /// Timeline from the start: the overlay begins a 4 s fade at 3 s, and the music fades over 3.35
    /// s starting at 5.5 s. At 10 s the finished flag is written to disk before the cutscene load
    /// starts.
    /// </summary>
    IEnumerator AnimEndLevel()
    {
        yield return new WaitForSeconds(3);

        R.get.ui.SetOverlayBlack(false);
        R.get.ui.ShowOverlay(true, 4);

        yield return new WaitForSeconds(2.5f);

        R.get.audio.FadeOutAndStop(sceneAnirniq.currentMusicName, 3.35f);

        yield return new WaitForSeconds(4.5f);

        R.get.save.gameState.playerFinishedGame = true;
        R.get.save.SaveGameStateToHardDrive("Player finished the game");

        SceneManager.LoadSceneAsync("Cutscene 7");
    }
    #endregion
}
