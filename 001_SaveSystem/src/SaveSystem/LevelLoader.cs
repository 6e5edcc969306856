/*
 * Restores a saved game onto the level that is currently running. LoadLevel records the running
 * level's ID as the last played level. If no state is stored for that level yet, it initializes
 * one and reports false. Otherwise it dispatches by level ID to the matching LoadLevelN method,
 * then restores characters, scene activation and tokens, which every level shares. Each LoadLevelN
 * casts R.get.level to its own type, pushes the saved flags, interactive-object states and
 * completed objectives into it, and replays step counters from zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SaveSystem
{
    /// <summary>
    /// Holds no state besides the dispatch table that the constructor fills.
    /// </summary>
    public class LevelLoader
    {
        /// <summary>
        /// Maps level IDs 1 to 6 to their setup methods; looking up any other ID throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<int, Action<SaveManager.GameState>> loadLevelActions;

        public LevelLoader()
        {
            loadLevelActions = new Dictionary<int, Action<SaveManager.GameState>>();
            // Dictionary.Add throws on a duplicate key, so each ID can appear only once in this
            // table.
            loadLevelActions.Add(1, LoadLevel1);
            loadLevelActions.Add(2, LoadLevel2);
            loadLevelActions.Add(3, LoadLevel3);
            loadLevelActions.Add(4, LoadLevel4);
            loadLevelActions.Add(5, LoadLevel5);
            loadLevelActions.Add(6, LoadLevel6);
        }

        /// <summary>
        /// Returns true only when saved data existed and was applied. On the first visit to a level
        /// nothing is restored, the state is only initialized, and the result is false.
        /// </summary>
        public bool LoadLevel(SaveManager.GameState gameState)
        {
            // Assigned before anything else, including on the false path, so that
            // LevelSaver.SaveLevel, which dispatches on lastPlayedLevel, later targets this same
            // level.
            gameState.lastPlayedLevel = R.get.level.ID;

            // Skipping loading the level from save if there are no states known in the game state
            if (!gameState.GetLastPlayedLevelState().initialized)
            {
                // On this path the level-specific, character, scene and token restores below are
                // all skipped.
                gameState.InitializeLastPlayedLevelState();
                return false;
            }

            // Core loading
            loadLevelActions[R.get.level.ID].Invoke(gameState);

            // Actors (chars) loading
            R.get.level.SetLevelCharStates(gameState.GetLastPlayedLevelState().chars);
            // Scenes loading
            R.get.level.SetScenesActivationState(gameState.GetLastPlayedLevelState().scenesActivationState);
            // Tokens loading
            R.get.tokenManager.SetTokenStates(gameState.GetLastPlayedLevelState().tokenStates);

            // Logged only when SaveManager.verbose is set.
            if (SaveManager.verbose) { Debug.Log(string.Format("[LevelLoader] LOADED level {0}", R.get.level.ID)); }
            return true;
        }

        #region LevelSetup

        /// <summary>
        /// The as cast yields null if the running level is not a Level1, and the first member
        /// access then throws. The table entry for this ID must therefore match the level's actual
        /// type.
        /// </summary>
        private void LoadLevel1(SaveManager.GameState gameState)
        {
            Level1 level = R.get.level as Level1;

            // Each setter runs only when its saved flag is true, so a false flag leaves the
            // level's current value as it is rather than clearing it.
            if (gameState.Level1State.okIntroWoodruff) { level.SetOkIntroWoodruff(); }
            if (gameState.Level1State.okWeaponOfficer) { level.SetOkWeaponOfficer(); }
            if (gameState.Level1State.okLogbookOnWoodruf) { level.SetOkLogbookOnWoodruff(); }
            if (gameState.Level1State.okSurvivorsOnReuben) { level.SetOkSurvivorsOnReuben(); }
            
            // Each scene gets back the interactive-object states that LevelSaver read from that
            // same scene.
            level.sceneTaina.SetInteractiveObjectsState(gameState.Level1State.interactiveObjectsSceneTaina);
            level.sceneWoodruff.SetInteractiveObjectsState(gameState.Level1State.interactiveObjectsSceneWoodruff);
            // Objectives are completed one by one in their saved order; an empty list completes
            // none.
            for (int i = 0; i < gameState.Level1State.completedObjectives.Count; i++)
            {
                level.objs.CompleteObjectiveFromSave(gameState.Level1State.completedObjectives[i]);
            }
            // Replays every tutorial step from 0 up to and including the saved value. A tutoState
            // of 2 calls SetState(0), SetState(1) and SetState(2); a negative value calls nothing.
            for (int i = 0; i <= gameState.Level1State.tutoState; i++)
            {
                R.get.ui.tuto.SetState(i);
            }
            // The level state gets the same inclusive replay, run after the tutorial replay and
            // after objectives are completed.
            for (int i = 0; i <= gameState.Level1State.levelState; i++)
            {
                level.SetStateFromSave(i);
            }

            // Pistol sailors
            level.listPistolSailors = gameState.Level1State.listPistolSailors;
            // Called after listPistolSailors has been replaced, so the refresh works from the
            // restored list.
            level.RefreshPistolSailorsAnimation();
        }

        /// <summary>
        /// Follows the Level1 pattern, without a tutorial replay or a sailor list.
        /// </summary>
        private void LoadLevel2(SaveManager.GameState gameState)
        {
            Level2 level = R.get.level as Level2;

            if(gameState.Level2State.okLanguageOnSuluk) { level.SetOkLanguageOnSuluk(); }
            if(gameState.Level2State.okLanguageUnlocked) { level.SetOkLanguageUnlocked(); }
            if(gameState.Level2State.okMeatShard) { level.SetOkMeatShard(); }
            if(gameState.Level2State.okBellShard) { level.SetOkBellShard(); }

            level.sceneTaina.SetInteractiveObjectsState(gameState.Level2State.interactiveObjectsSceneTaina);
            level.sceneWoodruff.SetInteractiveObjectsState(gameState.Level2State.interactiveObjectsSceneWoodruff);
            for (int i = 0; i < gameState.Level2State.completedObjectives.Count; i++)
            {
                level.objs.CompleteObjectiveFromSave(gameState.Level2State.completedObjectives[i]);
            }
            // Because the bound is inclusive, a levelState of 0 still calls SetStateFromSave(0)
            // once.
            for (int i = 0; i <= gameState.Level2State.levelState; i++)
            {
                level.SetStateFromSave(i);
            }
        }

        /// <summary>
        /// Level3 restores no levelState; its step counter is messageState, which is replayed at
        /// the end.
        /// </summary>
        private void LoadLevel3(SaveManager.GameState gameState)
        {
            Level3 level = R.get.level as Level3;

            if (gameState.Level3State.okMessage1Seen) { level.SetOkMessage1Seen(); }
            if (gameState.Level3State.okMessage2Seen) { level.SetOkMessage2Seen(); }
            if (gameState.Level3State.okOpenedWoodruff) { level.OpenWoodruffFromSave(); }
            if (gameState.Level3State.okIntroWoodruff) { level.SetOkIntroWoodruff(); }
            if (gameState.Level3State.okShardCans) { level.SetOkShardCans(); }
            if (gameState.Level3State.okShardLamp) { level.SetOkShardLamp(); }
            if (gameState.Level3State.okShardBinoculars) { level.SetOkShardBinoculars(); }
            if (gameState.Level3State.okEquipmentLeftBehind) { level.ShowEquipmentTaina(); }
            if (gameState.Level3State.okLeadOnWoodruff) { level.SetOkLeadOnWoodruff(); }
            if (gameState.Level3State.okIntroTaina) { level.SetOkIntroTaina(); }
            if (gameState.Level3State.okIntroTainaFilms) { level.SetOkIntroTainaFilmsFromSave(); }
            if (gameState.Level3State.okShardFilm) { level.SetOkShardFilmFromSave(); }
            if (gameState.Level3State.okShardCanisters) { level.SetOkShardCanisters(); }
            if (gameState.Level3State.okNegativeOnSammy) { level.SetOkNegativeOnSammy(); }
            if (gameState.Level3State.okUnlockedLead) { level.SetOkUnlockedLead(); }
            // Scene states are applied after all flags.
            level.sceneTaina.SetInteractiveObjectsState(gameState.Level3State.interactiveObjectsSceneTaina);
            level.sceneWoodruff.SetInteractiveObjectsState(gameState.Level3State.interactiveObjectsSceneWoodruff);
            for (int i = 0; i < gameState.Level3State.completedObjectives.Count; i++)
            {
                level.objs.CompleteObjectiveFromSave(gameState.Level3State.completedObjectives[i]);
            }
            // Replays ChangeMessageFromSave from 0 through messageState inclusive; for example, 1
            // gives calls with 0 and then 1.
            for (int i = 0; i <= gameState.Level3State.messageState; i++)
            {
                level.ChangeMessageFromSave(i);
            }
        }

        /// <summary>
        /// Level4 has no step counter to replay. Its progress comes from flags, the chosen rock
        /// pattern and tree, and objectives.
        /// </summary>
        private void LoadLevel4(SaveManager.GameState gameState)
        {
            Level4 level = R.get.level as Level4;

            if (gameState.Level4State.okIntroPeter) { level.SetOkIntroPeter(); }
            if (gameState.Level4State.okCameraPeter) { level.SetOkCameraPeterFromSave(); }
            if (gameState.Level4State.okFilmsPeter) { level.SetOkFilmsPeter(); }
            if (gameState.Level4State.okTentOpen) { level.SetOkTentOpenedFromSave(); }
            if (gameState.Level4State.okPeterMissionOfficer) { level.SetOkPeterMissionOfficerFromSave(); }
            if (gameState.Level4State.okOpenedWoodruff) { level.OpenWoodruffFromSave(); }
            if (gameState.Level4State.okIntroWoodruff) { level.SetOkIntroWoodruff(); }
            if (gameState.Level4State.okSymbolsOnWoodruff) { level.SetOkSymbolsOnWoodruff(); }
            if (gameState.Level4State.okIntroWoodruffCarving) { level.SetOkIntroWoodruffCarving(); }
            if (gameState.Level4State.okIntroWoodruffLumberjacks) { level.SetOkIntroWoodruffLumberjacks(); }
            // An empty currentPattern means no pattern is restored.
            if (gameState.Level4State.currentPattern != "") { level.SetPatternRockFromSave(gameState.Level4State.currentPattern); }
            if (gameState.Level4State.okToChopTree) { level.SetOkToChopTree(); }
            if (gameState.Level4State.okFoundAnchor) { level.SetOkFoundAnchor(); }
            if (gameState.Level4State.okFoundRudder) { level.SetOkFoundRudder(); }
            if (gameState.Level4State.okFoundCannon) { level.SetOkFoundCannon(); }
            if (gameState.Level4State.okFoundTree) { level.SetOkFoundTreeFromSave(); }
            // Only a positive tree value is applied; 0 or less leaves the level's selection
            // unchanged.
            if (gameState.Level4State.currentTree > 0) { level.SelectTreeFromSave(gameState.Level4State.currentTree); }
            if (gameState.Level4State.okClosePeter) { level.ClosePeterFromSave(); }
            if (gameState.Level4State.okIntroWoodruffFire) { level.SetOkIntroWoodruffFireFromSave(); }
            if (gameState.Level4State.okShardFire1) { level.SetOkShardFire1(); }
            if (gameState.Level4State.okShardFire2) { level.SetOkShardFire2(); }
            if (gameState.Level4State.okShardFire3) { level.SetOkShardFire3(); }

            // Level4 restores the Peter and Woodruff scenes, not the Taina scene.
            level.scenePeter.SetInteractiveObjectsState(gameState.Level4State.interactiveObjectsScenePeter);
            level.sceneWoodruff.SetInteractiveObjectsState(gameState.Level4State.interactiveObjectsSceneWoodruff);
            for (int i = 0; i < gameState.Level4State.completedObjectives.Count; i++)
            {
                level.objs.CompleteObjectiveFromSave(gameState.Level4State.completedObjectives[i]);
            }
        }

        /// <summary>
        /// Mixes two styles: some values are assigned straight onto the level, and others go
        /// through setters that run only when the saved flag is true.
        /// </summary>
        private void LoadLevel5(SaveManager.GameState gameState)
        {
            Level5 level = R.get.level as Level5;

            // Direct assignment copies false as well as true, so the level's field is overwritten
            // either way, unlike the guarded setters.
            level.okCameraTaken = gameState.Level5State.okCameraTaken;

            if (gameState.Level5State.okIntroMilitaryLeaving) { level.SetOkIntroMilitaryLeaving(); }
            level.shouldSetPeterOnCampV2 = gameState.Level5State.shouldSetPeterOnCampV2;
            if (gameState.Level5State.okMeteoriteOnNuna) { level.SetOkMeteoriteOnNuna(); }
            if (gameState.Level5State.okAnchorOnNuna) { level.SetOkAnchorOnNuna(); }
            if (gameState.Level5State.okShardLarin) { level.SetOkShardLarin(); }
            if (gameState.Level5State.okShardJohn) { level.SetOkShardJohn(); }
            if (gameState.Level5State.okShardMike) { level.SetOkShardMike(); }
            if (gameState.Level5State.okIntroPeter) { level.SetOkIntroPeter(); }
            if (gameState.Level5State.okIntroPeterLeft) { level.SetOkIntroPeterLeft(); }
            if (gameState.Level5State.okIntroPeterNuna) { level.SetOkIntroPeterNunaFromSave(); }
            if (gameState.Level5State.okIntroPeterAlone) { level.SetOkIntroPeterAlone(); }
            // Assigned directly like okCameraTaken and shouldSetPeterOnCampV2, so a saved false
            // also takes effect.
            level.okIntroPeterEnding = gameState.Level5State.okIntroPeterEnding;
            if (gameState.Level5State.okThreeHuntersOnTaina) { level.SetOkThreeHuntersOnTaina(); }
            if (gameState.Level5State.okThreeHuntersOnSammy) { level.SetOkThreeHuntersOnSammy(); }

            // Level5 restores the Taina and Peter scenes.
            level.sceneTaina.SetInteractiveObjectsState(gameState.Level5State.interactiveObjectsSceneTaina);
            level.scenePeter.SetInteractiveObjectsState(gameState.Level5State.interactiveObjectsScenePeter);
            for (int i = 0; i < gameState.Level5State.completedObjectives.Count; i++)
            {
                level.objs.CompleteObjectiveFromSave(gameState.Level5State.completedObjectives[i]);
            }
            for (int i = 0; i <= gameState.Level5State.levelState; i++)
            {
                level.SetStateFromSave(i);
            }
        }

        /// <summary>
        /// Level6 restores four scenes and the widest set of flags.
        /// </summary>
        private void LoadLevel6(SaveManager.GameState gameState)
        {
            Level6 level = R.get.level as Level6;

            if (gameState.Level6State.okIntroPeter) { level.SetOkIntroPeter(); }
            if (gameState.Level6State.okIntroTaina) { level.SetOkIntroTaina(); }
            if (gameState.Level6State.okPeterCamera) { level.SetOkPeterCamera(); }
            if (gameState.Level6State.okShardFromLamp) { level.SetOkShardFromLampFromSave(); }
            if (gameState.Level6State.okShardFromTent) { level.SetOkShardFromTentFromSave(); }
            if (gameState.Level6State.okShardFromHeadlights) { level.SetOkShardFromHeadlightsFromSave(); }
            if (gameState.Level6State.okBearOnWoodruf) { level.SetOkBearOnWoodruff(); }
            if (gameState.Level6State.okFearOnWoodruf) { level.SetOkFearOnWoodruff(); }
            if (gameState.Level6State.okPlan2Taina) { level.SetOkPlan2Taina(); }
            if (gameState.Level6State.okSammyFire) { level.SetOkSammyFireFromSave(); }
            // The crying setter also receives the saved levelState, before the state replay at the
            // end of this method runs.
            if (gameState.Level6State.okTainaCrying) { level.SetOkTainaCryingFromSave(gameState.Level6State.levelState); }
            if (gameState.Level6State.okFlamePeter) { level.SetOkFlamePeter(); }
            if (gameState.Level6State.okFlameWoodruff) { level.SetOkFlameWoodruff(); }
            if (gameState.Level6State.okFlameTaina) { level.SetOkFlameTaina(); }
            if (gameState.Level6State.okIntroWoodruffDestroyed) { level.SetOkIntroWoodruffDestroyedFromSave(); }
            if (gameState.Level6State.okIntroPeterDestroyed) { level.SetOkIntroPeterDestroyed(); }
            if (gameState.Level6State.okIntroTainaDestroyed) { level.SetOkIntroTainaDestroyed(); }
            if (gameState.Level6State.okCloseWoodruff) { level.SetOkCloseWoodruffFromSave(); }
            if (gameState.Level6State.okCloseTaina) { level.SetOkCloseTainaFromSave(); }
            if (gameState.Level6State.okClosePeter) { level.SetOkClosePeterFromSave(); }
            if (gameState.Level6State.okReubenMateriel) { level.SetOkReubenMaterielFromSave(); }
            if (gameState.Level6State.okPeterEnding) { level.SetOkPeterEnding(); }
            if (gameState.Level6State.okWoodruffEnding) { level.SetOkWoodruffEnding(); }
            if (gameState.Level6State.okTainaEnding) { level.SetOkTainaEnding(); }
            // Copied only when above 0, so a saved 0 keeps whatever value the level already holds.
            if (gameState.Level6State.tainaLightState > 0) { level.tainaLightState = gameState.Level6State.tainaLightState; }

            // All four scene states are restored, matching the four that SaveLevel6Specifics
            // captures.
            level.sceneTaina.SetInteractiveObjectsState(gameState.Level6State.interactiveObjectsSceneTaina);
            level.scenePeter.SetInteractiveObjectsState(gameState.Level6State.interactiveObjectsScenePeter);
            level.sceneWoodruff.SetInteractiveObjectsState(gameState.Level6State.interactiveObjectsSceneWoodruff);
            level.sceneAnirniq.SetInteractiveObjectsState(gameState.Level6State.interactiveObjectsSceneAnirniq);
            if (gameState.Level6State.okSammyFire) { level.SetOkSammyFireFromSave(); }
            for (int i = 0; i < gameState.Level6State.completedObjectives.Count; i++)
            {
                level.objs.CompleteObjectiveFromSave(gameState.Level6State.completedObjectives[i]);
            }
            // Inclusive replay of levelState, as in the other levels. It runs last, after flags,
            // scene states and objectives.
            for (int i = 0; i <= gameState.Level6State.levelState; i++)
            {
                level.SetStateFromSave(i);
            }
        }

        #endregion
    }
}
