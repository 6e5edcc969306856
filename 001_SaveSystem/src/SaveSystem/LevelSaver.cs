/*
 * Captures the running level into a GameState and writes it to disk as JSON. SaveLevel dispatches
 * on gameState.lastPlayedLevel to the matching SaveLevelNSpecifics method, which copies that
 * level's flags, step counters and interactive-object states into the game state's per-level part.
 * It then overwrites the characters, token states, completed objectives and scene activation on
 * the last played level state, and serializes the whole game state to
 * SaveManager.SAVEFILE_FULL_PATH. LevelLoader reads these same fields back on the next load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SaveSystem
{
    /// <summary>
    /// Like LevelLoader, holds only a dispatch table from level ID to save method.
    /// </summary>
    public class LevelSaver
    {
        /// <summary>
        /// Keys 1 to 6; a lastPlayedLevel outside that range makes SaveLevel throw
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<int, Action<SaveManager.GameState>> saveLevelSpecificsActions;

        public LevelSaver()
        {
            saveLevelSpecificsActions = new Dictionary<int, Action<SaveManager.GameState>>();
            saveLevelSpecificsActions.Add(1, SaveLevel1Specifics);
            saveLevelSpecificsActions.Add(2, SaveLevel2Specifics);
            saveLevelSpecificsActions.Add(3, SaveLevel3Specifics);
            saveLevelSpecificsActions.Add(4, SaveLevel4Specifics);
            saveLevelSpecificsActions.Add(5, SaveLevel5Specifics);
            saveLevelSpecificsActions.Add(6, SaveLevel6Specifics);
        }

        /// <summary>
        /// Relies on gameState.lastPlayedLevel naming the running level, which
        /// LevelLoader.LoadLevel sets to R.get.level.ID. Level-specific values are gathered first,
        /// then the shared lists, and only then is the file written, so the JSON holds everything
        /// collected above.
        /// </summary>
        public void SaveLevel(SaveManager.GameState gameState)
        {
            // Level Framework variables
            saveLevelSpecificsActions[gameState.lastPlayedLevel].Invoke(gameState);

            // Level actors
            gameState.GetLastPlayedLevelState().chars = R.get.level.GetLevelCharStates();

            // Level Token States
            gameState.GetLastPlayedLevelState().tokenStates = R.get.tokenManager.GetTokenStates();

            // Level Objectives
            gameState.GetLastPlayedLevelState().completedObjectives = R.get.level.objs.GetCompletedObjectives();

            // Scene Activation state
            gameState.GetLastPlayedLevelState().scenesActivationState = R.get.level.GetScenesActivationState();

            // Saving the gamestate
            string jsonText = JsonUtility.ToJson(gameState, true);
            // ToJson with true produces indented JSON. WriteAllText replaces the whole file each
            // time, and any I/O exception it raises is not caught here.
            System.IO.File.WriteAllText(SaveManager.SAVEFILE_FULL_PATH, jsonText);
        }

        #region LevelSpecifics

        /// <summary>
        /// Counterpart of LevelLoader.LoadLevel1. A value saved here only has an effect on load if
        /// LoadLevel1 reads it back.
        /// </summary>
        private void SaveLevel1Specifics(SaveManager.GameState gameState)
        {
            Level1 level = R.get.level as Level1;

            // levelState is the counter that loading replays from 0 up to this value.
            gameState.Level1State.levelState = level.levelState;
            gameState.Level1State.okIntroWoodruff = level.okIntroWoodruff;
            gameState.Level1State.okWeaponOfficer = level.okWeaponOfficer;
            gameState.Level1State.okLogbookOnWoodruf = level.okLogbookOnWoodruf;
            gameState.Level1State.okSurvivorsOnReuben = level.okSurvivorsOnReuben;

            // The tutorial step is saved only as part of level 1, from R.get.ui.tuto.state, and
            // LoadLevel1 replays it.
            gameState.Level1State.tutoState = R.get.ui.tuto.state;
            // Each scene reports its own interactive-object states, which loading hands back to
            // the same scene.
            gameState.Level1State.interactiveObjectsSceneTaina = level.sceneTaina.GetInteractiveObjectsState();
            gameState.Level1State.interactiveObjectsSceneWoodruff = level.sceneWoodruff.GetInteractiveObjectsState();

            // Saved so that LoadLevel1 can put the list back and refresh the sailors' animation.
            gameState.Level1State.listPistolSailors = level.listPistolSailors;
        }

        /// <summary>
        /// Saves levelState, four flags, and the Taina and Woodruff scenes, mirroring LoadLevel2.
        /// </summary>
        private void SaveLevel2Specifics(SaveManager.GameState gameState)
        {
            Level2 level = R.get.level as Level2;

            gameState.Level2State.levelState = level.levelState;

            gameState.Level2State.okLanguageOnSuluk = level.okLanguageOnSuluk;
            gameState.Level2State.okLanguageUnlocked = level.okLanguageUnlocked;
            gameState.Level2State.okMeatShard = level.okMeatShard;
            gameState.Level2State.okBellShard = level.okBellShard;

            gameState.Level2State.interactiveObjectsSceneTaina = level.sceneTaina.GetInteractiveObjectsState();
            gameState.Level2State.interactiveObjectsSceneWoodruff = level.sceneWoodruff.GetInteractiveObjectsState();
        }

        /// <summary>
        /// Level3 stores messageState in place of a levelState.
        /// </summary>
        private void SaveLevel3Specifics(SaveManager.GameState gameState)
        {
            Level3 level = R.get.level as Level3;

            gameState.Level3State.messageState = level.messageState;
            gameState.Level3State.okMessage1Seen = level.okMessage1Seen;
            gameState.Level3State.okMessage2Seen = level.okMessage2Seen;
            gameState.Level3State.okMessage3Seen = level.okMessage3Seen;
            gameState.Level3State.okOpenedWoodruff = level.okOpenedWoodruff;
            gameState.Level3State.okIntroWoodruff = level.okIntroWoodruff;
            gameState.Level3State.okShardCans = level.okShardCans;
            gameState.Level3State.okShardLamp = level.okShardLamp;
            gameState.Level3State.okShardBinoculars = level.okShardBinoculars;
            gameState.Level3State.okEquipmentLeftBehind = level.okEquipmentLeftBehind;
            gameState.Level3State.okLeadOnWoodruff = level.okLeadOnWoodruff;
            gameState.Level3State.okIntroTaina = level.okIntroTaina;
            gameState.Level3State.okIntroTainaFilms = level.okIntroTainaFilms;
            gameState.Level3State.okShardFilm = level.okShardFilm;
            gameState.Level3State.okShardCanisters = level.okShardCanisters;
            gameState.Level3State.okNegativeOnSammy = level.okNegativeOnSammy;
            gameState.Level3State.okUnlockedLead = level.okUnlockedLead;

            gameState.Level3State.interactiveObjectsSceneTaina = level.sceneTaina.GetInteractiveObjectsState();
            gameState.Level3State.interactiveObjectsSceneWoodruff = level.sceneWoodruff.GetInteractiveObjectsState();
        }

        /// <summary>
        /// Level4 stores no step counter; currentTree and currentPattern carry its progress.
        /// Loading ignores a tree of 0 or less and an empty pattern.
        /// </summary>
        private void SaveLevel4Specifics(SaveManager.GameState gameState)
        {
            Level4 level = R.get.level as Level4;

            gameState.Level4State.currentTree = level.currentTree;
            gameState.Level4State.okIntroPeter = level.okIntroPeter;
            gameState.Level4State.okCameraPeter = level.okCameraPeter;
            gameState.Level4State.okFilmsPeter = level.okFilmsPeter;
            gameState.Level4State.okTentOpen = level.okTentOpen;
            gameState.Level4State.okPeterMissionOfficer = level.okPeterMissionOfficer;
            gameState.Level4State.okOpenedWoodruff = level.okOpenedWoodruff;
            gameState.Level4State.okIntroWoodruff = level.okIntroWoodruff;
            gameState.Level4State.okSymbolsOnWoodruff = level.okSymbolsOnWoodruff;
            gameState.Level4State.okIntroWoodruffCarving = level.okIntroWoodruffCarving;
            gameState.Level4State.okIntroWoodruffLumberjacks = level.okIntroWoodruffLumberjacks;
            gameState.Level4State.currentPattern = level.currentPattern;
            gameState.Level4State.okToChopTree = level.okToChopTree;
            gameState.Level4State.okFoundAnchor = level.okFoundAnchor;
            gameState.Level4State.okFoundRudder = level.okFoundRudder;
            gameState.Level4State.okFoundCannon = level.okFoundCannon;
            gameState.Level4State.okFoundTree = level.okFoundTree;
            gameState.Level4State.okClosePeter = level.okClosePeter;
            gameState.Level4State.okWoodruffOnFire = level.okWoodruffOnFire;
            gameState.Level4State.okIntroWoodruffFire = level.okIntroWoodruffFire;
            gameState.Level4State.okShardFire1 = level.okShardFire1;
            gameState.Level4State.okShardFire2 = level.okShardFire2;
            gameState.Level4State.okShardFire3 = level.okShardFire3;

            // Only the Peter and Woodruff scenes are captured, matching LoadLevel4.
            gameState.Level4State.interactiveObjectsScenePeter = level.scenePeter.GetInteractiveObjectsState();
            gameState.Level4State.interactiveObjectsSceneWoodruff = level.sceneWoodruff.GetInteractiveObjectsState();
        }

        /// <summary>
        /// Saves the fields that LoadLevel5 restores, some of which loading assigns directly rather
        /// than through setters.
        /// </summary>
        private void SaveLevel5Specifics(SaveManager.GameState gameState)
        {
            Level5 level = R.get.level as Level5;

            gameState.Level5State.levelState = level.levelState;

            gameState.Level5State.okCameraTaken = level.okCameraTaken;
            gameState.Level5State.okIntroMilitaryLeaving = level.okIntroMilitaryLeaving;
            gameState.Level5State.shouldSetPeterOnCampV2 = level.shouldSetPeterOnCampV2;
            gameState.Level5State.okMeteoriteOnNuna = level.okMeteoriteOnNuna;
            gameState.Level5State.okAnchorOnNuna = level.okAnchorOnNuna;
            gameState.Level5State.okShardLarin = level.okShardLarin;
            gameState.Level5State.okShardJohn = level.okShardJohn;
            gameState.Level5State.okShardMike = level.okShardMike;
            gameState.Level5State.okIntroPeter = level.okIntroPeter;
            gameState.Level5State.okIntroPeterLeft = level.okIntroPeterLeft;
            gameState.Level5State.okIntroPeterNuna = level.okIntroPeterNuna;
            gameState.Level5State.okIntroPeterAlone = level.okIntroPeterAlone;
            gameState.Level5State.okIntroPeterEnding = level.okIntroPeterEnding;
            gameState.Level5State.okThreeHuntersOnTaina = level.okThreeHuntersOnTaina;
            gameState.Level5State.okThreeHuntersOnSammy = level.okThreeHuntersOnSammy;

            gameState.Level5State.interactiveObjectsSceneTaina = level.sceneTaina.GetInteractiveObjectsState();
            gameState.Level5State.interactiveObjectsScenePeter = level.scenePeter.GetInteractiveObjectsState();
        }

        /// <summary>
        /// Level6 saves the most flags, and it is the only level that captures all four scenes.
        /// </summary>
        private void SaveLevel6Specifics(SaveManager.GameState gameState)
        {
            Level6 level = R.get.level as Level6;

            gameState.Level6State.levelState = level.levelState;
            // Saved every time, but loading applies it only when above 0.
            gameState.Level6State.tainaLightState = level.tainaLightState;
            gameState.Level6State.okIntroPeter = level.okIntroPeter;
            gameState.Level6State.okIntroTaina = level.okIntroTaina;
            gameState.Level6State.okPeterCamera = level.okPeterCamera;
            gameState.Level6State.okShardFromLamp = level.okShardFromLamp;
            gameState.Level6State.okShardFromTent = level.okShardFromTent;
            gameState.Level6State.okShardFromHeadlights = level.okShardFromHeadlights;
            gameState.Level6State.okBearOnWoodruf = level.okBearOnWoodruf;
            gameState.Level6State.okFearOnWoodruf = level.okFearOnWoodruf;
            gameState.Level6State.okPlan2Taina = level.okPlan2Taina;
            gameState.Level6State.okSammyFire = level.okSammyFire;
            gameState.Level6State.okTainaCrying = level.okTainaCrying;
            gameState.Level6State.okFlamePeter = level.okFlamePeter;
            gameState.Level6State.okFlameWoodruff = level.okFlameWoodruff;
            gameState.Level6State.okFlameTaina = level.okFlameTaina;
            gameState.Level6State.okIntroWoodruffDestroyed = level.okIntroWoodruffDestroyed;
            gameState.Level6State.okIntroPeterDestroyed = level.okIntroPeterDestroyed;
            gameState.Level6State.okIntroTainaDestroyed = level.okIntroTainaDestroyed;
            gameState.Level6State.okCloseWoodruff = level.okCloseWoodruff;
            gameState.Level6State.okCloseTaina = level.okCloseTaina;
            gameState.Level6State.okClosePeter = level.okClosePeter;
            gameState.Level6State.okReubenMateriel = level.okReubenMateriel;
            gameState.Level6State.okPeterEnding = level.okPeterEnding;
            gameState.Level6State.okWoodruffEnding = level.okWoodruffEnding;
            gameState.Level6State.okTainaEnding = level.okTainaEnding;

            // These four scene states correspond one to one with the four restores in LoadLevel6.
            gameState.Level6State.interactiveObjectsSceneTaina = level.sceneTaina.GetInteractiveObjectsState();
            gameState.Level6State.interactiveObjectsScenePeter = level.scenePeter.GetInteractiveObjectsState();
            gameState.Level6State.interactiveObjectsSceneWoodruff = level.sceneWoodruff.GetInteractiveObjectsState();
            gameState.Level6State.interactiveObjectsSceneAnirniq = level.sceneAnirniq.GetInteractiveObjectsState();
        }
        #endregion
    }
}
