/*
 * Keeps the player's saved progress as one JSON file under Unity's persistent data path and hands
 * it to the level loading and saving code. Init sets the static path, creates the LevelSaver and
 * LevelLoader helpers, then reads the file into the gameState property. It falls back to GetEmpty
 * when the file is absent or unreadable. GameState holds the last and highest played level plus
 * one serializable state object per level 1 to 6, picked by number in several switches. LoadLevel
 * and SaveGameStateToHardDrive are gated by the static saveSystemEnabled flag and the instance
 * savePaused flag, while the reset methods write the file directly with JsonUtility.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SaveSystem
{
    public class SaveManager : MonoBehaviour
    {
        /// <summary>
        /// Set only by Init, and static, so all SaveManager instances share it. Until Init runs it
        /// is null and HasSaveFile reports false, since File.Exists returns false for a null path.
        /// </summary>
        public static string SAVEFILE_FULL_PATH;
        /// <summary>
        /// Checked only by LoadLevel and SaveGameStateToHardDrive; ResetProgress, ResetLevel and
        /// UnlockAllLevels ignore it.
        /// </summary>
        public static bool saveSystemEnabled = true;
        /// <summary>
        /// When true, loading, saving and the pause toggles write Debug.Log messages.
        /// </summary>
        public static bool verbose = false;
        
        // references to levelSaver and levelLoader
        LevelSaver levelSaver;
        /// <summary>
        /// Both are created in Init. LoadLevel and SaveGameStateToHardDrive call them and would
        /// throw a NullReferenceException if Init had not run.
        /// </summary>
        LevelLoader levelLoader;

        /// <summary>
        /// Toggled by StopSaving and ContinueSaving. While it is set, both LoadLevel and
        /// SaveGameStateToHardDrive return early.
        /// </summary>
        bool savePaused = false;

        /// <summary>
        /// JsonUtility serializes this whole object as the save file content, with its public
        /// fields as the JSON keys.
        /// </summary>
        [Serializable]
        public class GameState
        {
            /// <summary>
            /// The level to resume, 1 to 6 in the switches below; any other value makes
            /// GetLastPlayedLevelState return null.
            /// </summary>
            public int lastPlayedLevel;
            /// <summary>
            /// Raised only by SaveGameStateToHardDrive through Mathf.Max and set to 6 by
            /// UnlockAllLevels. A non-forced ResetProgress carries it over.
            /// </summary>
            public int highestPlayedLevel;
            public bool playerFinishedGame;
            public bool playerStartedGame;

            /// <summary>
            /// One slot per level. The number in each class name matches that class's GetID and the
            /// case numbers used below.
            /// </summary>
            public Level1State Level1State;
            public Level2State Level2State;
            public Level3State Level3State;
            public Level4State Level4State;
            public Level5State Level5State;
            public Level6State Level6State;

            /// <summary>
            /// Builds the default state used for a missing or unreadable file and for resets. Both
            /// level counters start at 1, every level slot gets a fresh state object, and
            /// playerFinishedGame and playerStartedGame stay false.
            /// </summary>
            public static GameState GetEmpty()
            {
                var gameState = new GameState();

                gameState.lastPlayedLevel = 1;
                gameState.highestPlayedLevel = 1;

                gameState.Level1State = new Level1State();
                gameState.Level2State = new Level2State();
                gameState.Level3State = new Level3State();
                gameState.Level4State = new Level4State();
                gameState.Level5State = new Level5State();
                gameState.Level6State = new Level6State();
                
                return gameState;
            }

            /// <summary>
            /// Replaces one level's state with a fresh instance. Numbers outside 1 to 6 fall to the
            /// default case and change nothing.
            /// </summary>
            public void ResetLevelState(int levelStateID){
                switch (levelStateID)
                {
                    case 1:
                        Level1State = new Level1State();
                        break;
                   
                    case 2:
                        Level2State = new Level2State();
                        break;
                    case 3:
                        Level3State = new Level3State();
                        break;
                    
                    case 4:
                        Level4State = new Level4State();
                        break;
                    
                    case 5:
                        Level5State = new Level5State();
                        break;
                    
                    case 6:
                        Level6State = new Level6State();
                        break;
                    default:
                        break;
                }
            }

            /// <summary>
            /// Maps lastPlayedLevel to its slot, so lastPlayedLevel 3 returns Level3State.
            /// Out-of-range values give null, which callers must handle.
            /// </summary>
            public LevelState GetLastPlayedLevelState   ()
            {
                switch (lastPlayedLevel)
                {
                    case 1:
                        return Level1State;
                    case 2:
                        return Level2State;
                    case 3:
                        return Level3State;
                    case 4:
                        return Level4State;
                    case 5:
                        return Level5State;
                    case 6:
                        return Level6State;
                    default:
                        return null;
                }
            }

            /// <summary>
            /// Does the same replacement as ResetLevelState but is keyed by lastPlayedLevel. With
            /// no default case, values outside 1 to 6 leave every slot untouched.
            /// </summary>
            public void InitializeLastPlayedLevelState()
            {
                switch (lastPlayedLevel)
                {
                    case 1:
                        Level1State = new Level1State();
                        break;
                    case 2:
                        Level2State = new Level2State();
                        break;
                    case 3:
                        Level3State = new Level3State();
                        break;
                    case 4:
                        Level4State = new Level4State();
                        break;
                    case 5:
                        Level5State = new Level5State();
                        break;
                    case 6:
                        Level6State = new Level6State();
                        break;

                }
            }
        }

        /// <summary>
        /// LoadGameStateFromHardDrive and ResetProgress replace it wholesale. Outside code can read
        /// and mutate it but cannot reassign it.
        /// </summary>
        public GameState gameState { get; private set; }
        #region Initialization

        /// <summary>
        /// The path must be set before LoadGameStateFromHardDrive runs, because HasSaveFile checks
        /// it. Calling Init again recreates the helpers and rereads the file, discarding in-memory
        /// changes that were not written.
        /// </summary>
        public void Init()
        {
            // set up save file path
            SAVEFILE_FULL_PATH = Application.persistentDataPath + "/SaveFile.json";

            // initialize level loader and level saver
            levelSaver = new LevelSaver();
            levelLoader = new LevelLoader();

            // load game state from hardrive
            LoadGameStateFromHardDrive();
        }

        #endregion

        /// <summary>
        /// Goes by whether the file exists on disk now, not by the in-memory state. Before any file
        /// is written it returns 1 even if gameState already holds another level.
        /// </summary>
        public int GetLastPlayedLevel()
        {
            if (!HasSaveFile()){
                return 1;
            }
            return gameState.lastPlayedLevel;
        }

        /// <summary>
        /// Gives the same result as CheckIfStartedLevel(1).
        /// </summary>
        public bool CheckIfStartedLevel1(){
            if (!HasSaveFile()){
                return false;
            }
            if(gameState.Level1State.levelState >= Level1.TAINA_OK_INTRO){
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Levels 1, 2, 5 and 6 compare the stored integer levelState with a threshold constant
        /// from the matching level class, so a value at or past it counts as started. Levels 3 and
        /// 4 read one boolean flag instead. No save file, or a number outside 1 to 6, gives false.
        /// </summary>
        public bool CheckIfStartedLevel (int num){
            if (!HasSaveFile()){
                return false;
            }
            switch(num){
                case 1:
                    if(gameState.Level1State.levelState >= Level1.TAINA_OK_INTRO){
                        return true;
                    } else {
                        return false;
                    }
                case 2:
                    if(gameState.Level2State.levelState >= Level2.TAINA_INTRO_FINISHED){
                        return true;
                    } else {
                        return false;
                    }
                case 3:
                    if(gameState.Level3State.okIntroTaina){
                        return true;
                    } else {
                        return false;
                    }
                case 4:
                    if(gameState.Level4State.okIntroPeter){
                        return true;
                    } else {
                        return false;
                    }
                case 5:
                    if(gameState.Level5State.levelState >= Level5.TAINA_OK_INTRO){
                        return true;
                    } else {
                        return false;
                    }
                case 6:
                    if(gameState.Level6State.levelState >= Level6.WOODRUFF_OK_INTRO){
                        return true;
                    } else {
                        return false;
                    }
                default:
                    return false;

            }
        }

        /// <summary>
        /// Like GetLastPlayedLevel, it falls back to 1 when no file exists, whatever gameState
        /// holds.
        /// </summary>
        public int GetHighestPlayedLevel()
        {
            if (!HasSaveFile()){
                return 1;
            }
            return gameState.highestPlayedLevel;
        }

        public void OpenSaveFileDirectory()
        {
            // Opens the folder that holds the save file, not the file itself.
            Application.OpenURL(Application.persistentDataPath);
        }

        public bool HasSaveFile()
        {
            return File.Exists(SAVEFILE_FULL_PATH);
        }

        #region Pausing and Continuing Saving
        /// <summary>
        /// The reason is used only in the verbose log; an empty reason drops the "because" part.
        /// </summary>
        public void StopSaving(string reason = "")
        {
            savePaused = true;

            if (verbose)
            {
                Debug.Log($"StopSaving(). {(reason!="" ? (" because: " + reason) : "")}");
            }
        }

        public void ContinueSaving(string reason = "")
        {
            savePaused = false;

            if (verbose)
            {
                Debug.Log($"ContinueSaving(). {(reason != "" ? (" because: " + reason) : "")}");
            }
        }
        #endregion

        #region Main Methods
        // load level and restore saved state used by LevelLoader
        public void LoadLevel()
        {
            // savePaused blocks loading as well as saving, so a restore requested during a pause
            // is skipped, not deferred.
            if(saveSystemEnabled == false || HasSaveFile() == false || savePaused == true) // if savesystem is disabled or there is no save file we dont need to load anything
            {
                return;
            }
         
            // The loader's boolean result is used only for the verbose log below.
            var levelLoaded = levelLoader.LoadLevel(gameState);  // load level and restore state

            if (verbose)
            {
                if (levelLoaded)
                {
                    Debug.Log(string.Format("[SaveSystem] Restored level {0} using state:\n{1}", R.get.level.ID, JsonUtility.ToJson(gameState.GetLastPlayedLevelState(), true)));
                }
                else
                {
                    Debug.Log(string.Format("[SaveSystem] There is no previous state saved for level {0}. Nothing will be loaded.", R.get.level.ID));
                }
            }
        }

        /// <summary>
        /// Any exception from reading or parsing is caught and replaced by an empty state, so a
        /// corrupt file does not stop Init. The unreadable file stays on disk until a reset
        /// overwrites it.
        /// </summary>
        void LoadGameStateFromHardDrive()
        {
            if (HasSaveFile())
            {
                try
                {
                    var fileContent = File.ReadAllText(SAVEFILE_FULL_PATH);
                    gameState = JsonUtility.FromJson<GameState>(fileContent);
                }
                catch (Exception)
                {
                    Debug.Log("<color=red>ERROR: </color> Error reading save file");
                    gameState = GameState.GetEmpty();
                }
            }
            else
            {
                gameState = GameState.GetEmpty();
            }
        }

        /// <summary>
        /// Updates the level counters and passes the state to the LevelSaver. Nothing in this
        /// method writes the file directly.
        /// </summary>
        public void SaveGameStateToHardDrive(string reason = "")
        {
            if (saveSystemEnabled == false) // if savesystem is disabled
            {
                return;
            }

            if (savePaused == true){    // if savesystem is on pause 
                return;
            }
            
            // global:: is needed because inside SaveManager the name GameState means the nested
            // class; this reaches the top-level GameState type. Counters change only during a
            // level: with highest 3, saving in level 2 gives last 2 and highest 3, while saving in
            // level 5 gives last 5 and highest 5.
            if (R.get.state == global::GameState.LEVEL) // update level in maingamestate
            {
                gameState.lastPlayedLevel = R.get.level.ID;
                gameState.highestPlayedLevel = Mathf.Max(gameState.highestPlayedLevel, R.get.level.ID);
            }
            
            levelSaver.SaveLevel(gameState);    // save levelstate to gamestate

            if (verbose)
            {
                Debug.Log($"[SaveManager] SAVED level{gameState.lastPlayedLevel}{(reason != "" ? (" because: " + reason) : "")}");
            }
        }

        // reset the save file with a default file
        public void ResetProgress(bool forceMode = false)
        {
            // Copied before the state is replaced so a non-forced reset can restore them. A player
            // who finished the game with highest 4 keeps both values, while lastPlayedLevel goes
            // back to 1 and every level state is emptied.
            var playerFinishedGame = gameState.playerFinishedGame;
            var highestPlayedLevel = gameState.highestPlayedLevel;

            gameState = GameState.GetEmpty();   // new, empty gamestate
            R.get.settings.ResetHelpSettings(); // reset help settings because of default file 

            // playerStartedGame is not carried over in either mode.
            if (!forceMode) // if respecting beat the game and highest played level (get unlock all with fullgame)
            {
                gameState.playerFinishedGame = playerFinishedGame;
                gameState.highestPlayedLevel = highestPlayedLevel;
            }
            else // if not respecting player finished
            {
                // Forced mode also restores the default settings, on top of the help settings
                // reset done above.
                R.get.settings.SetDefaultSettings(); // reset
            }
           
            // The file is written here, bypassing saveSystemEnabled and savePaused, so a reset
            // reaches disk even while saving is disabled or paused.
            string jsonContent = JsonUtility.ToJson(gameState, true);

            File.WriteAllText(SAVEFILE_FULL_PATH, jsonContent); // overwrite state
        }

        /// <summary>
        /// Persists the whole state, including any other in-memory changes, not just the reset
        /// level. An unknown level number still rewrites the file.
        /// </summary>
        public void ResetLevel(int levelID){

            gameState.ResetLevelState(levelID);

            string jsonContent = JsonUtility.ToJson(gameState, true);

            File.WriteAllText(SAVEFILE_FULL_PATH, jsonContent); // overwrite state
        
        }

        // unlocks all level after 1
        public void UnlockAllLevels()
        {
            // Changes only memory; the new value is not written to disk here.
            gameState.highestPlayedLevel = 6;
        }

        #endregion

    }

    /// <summary>
    /// A plain serializable record. JsonUtility stores its public fields by name, so renaming one
    /// changes the stored key.
    /// </summary>
    [Serializable]
    public class TokenState
    {
        public string name;
        public int sceneID;
        public bool unlocked;
        public bool hasBeenUnlocked;
        public bool completed;
        public bool cross;
        public string baseScene;
        public bool hasBeenClicked;
    }


    #region Levels

    /// <summary>
    /// Each level state constructor sets the initialized field inherited from LevelState, so
    /// GetEmpty and the reset methods produce instances with it set to true.
    /// </summary>
    [Serializable]
    public class Level1State : LevelState
    {
        // free investigation
        public int tutoState;

        // free investigation mission
        public int levelState;
        public bool okIntroWoodruff, okWeaponOfficer, okLogbookOnWoodruf, okSurvivorsOnReuben;

        /// <summary>
        /// Created inline so a fresh state starts with empty lists, not null.
        /// </summary>
        public List<InteractiveObjectState> interactiveObjectsSceneTaina = new List<InteractiveObjectState>();
        public List<InteractiveObjectState> interactiveObjectsSceneWoodruff = new List<InteractiveObjectState>();

        public List<string> listPistolSailors = new List<string>();

        public Level1State()
        {
            initialized = true;
        }

        /// <summary>
        /// Returns the level number that matches this class's slot in GameState.
        /// </summary>
        public override int GetID()
        {
            return 1;
        }
    }

    [Serializable]
    public class Level2State : LevelState
    {
        public int levelState;
        public bool okLanguageOnSuluk, okLanguageUnlocked, okMeatShard, okBellShard;

        public List<InteractiveObjectState> interactiveObjectsSceneTaina = new List<InteractiveObjectState>();
        public List<InteractiveObjectState> interactiveObjectsSceneWoodruff = new List<InteractiveObjectState>();

        public Level2State()
        {
            initialized = true;
        }

        public override int GetID()
        {
            return 2;
        }
    }

    /// <summary>
    /// Progress here is kept as boolean flags plus messageState, with no levelState integer.
    /// CheckIfStartedLevel reads okIntroTaina for this level.
    /// </summary>
    [Serializable]
    public class Level3State : LevelState
    {
        #region CAMERA

        public int messageState;
        public bool okMessage1Seen, okMessage2Seen, okMessage3Seen;
        public bool okOpenedWoodruff, okIntroWoodruff, okShardCans,
        okShardLamp, okShardBinoculars, okEquipmentLeftBehind,
        okLeadOnWoodruff;
        public bool okIntroTaina, okIntroTainaFilms, okShardFilm,
        okShardCanisters, okNegativeOnSammy, okUnlockedLead;

        #endregion

        public List<InteractiveObjectState> interactiveObjectsSceneTaina = new List<InteractiveObjectState>();
        public List<InteractiveObjectState> interactiveObjectsSceneWoodruff = new List<InteractiveObjectState>();

        public Level3State()
        {
            initialized = true;
        }

        public override int GetID()
        {
            return 3;
        }
    }

    /// <summary>
    /// This level has no levelState integer either. CheckIfStartedLevel reads okIntroPeter to
    /// decide whether it was started.
    /// </summary>
    [Serializable]
    public class Level4State : LevelState
    {
        #region CAMERA
              
        public bool okIntroPeter, okCameraPeter, okFilmsPeter, okTentOpen;
        public bool okPeterMissionOfficer;

        public bool okOpenedWoodruff, okIntroWoodruff, okSymbolsOnWoodruff,
        okIntroWoodruffCarving, okIntroWoodruffLumberjacks;
        public string currentPattern;
        public bool okToChopTree;
        public bool okFoundAnchor, okFoundRudder, okFoundCannon;
        public bool okFoundTree;
        public bool okClosePeter;

        public bool okWoodruffOnFire,okIntroWoodruffFire, okShardFire1,
        okShardFire2,okShardFire3;

        public int currentTree;
        #endregion

        public List<InteractiveObjectState> interactiveObjectsScenePeter = new List<InteractiveObjectState>();
        public List<InteractiveObjectState> interactiveObjectsSceneWoodruff = new List<InteractiveObjectState>();

        public Level4State()
        {
            initialized = true;
        }

        public override int GetID()
        {
            return 4;
        }
    }

    /// <summary>
    /// CheckIfStartedLevel compares levelState with the Level5 threshold, not any of these flags.
    /// </summary>
    [Serializable]
    public class Level5State : LevelState
    {
        #region CAMERA
        public bool okCameraTaken, okIntroMilitaryLeaving;
        public bool shouldSetPeterOnCampV2;
        public bool okMeteoriteOnNuna, okAnchorOnNuna;
        public bool okShardLarin, okShardJohn, okShardMike;
        public bool okIntroPeter, okIntroPeterLeft, okIntroPeterNuna, okIntroPeterAlone,
        okIntroPeterEnding;
        public bool okThreeHuntersOnTaina, okThreeHuntersOnSammy;
        
        public int levelState;

        #endregion

        public List<InteractiveObjectState> interactiveObjectsSceneTaina = new List<InteractiveObjectState>();
        public List<InteractiveObjectState> interactiveObjectsScenePeter = new List<InteractiveObjectState>();

        public Level5State()
        {
            initialized = true;
        }

        public override int GetID()
        {
            return 5;
        }
    }

    /// <summary>
    /// Holds four scene object lists, more than any other level state. CheckIfStartedLevel compares
    /// levelState with a Level6 threshold.
    /// </summary>
    [Serializable]
    public class Level6State : LevelState
    {
        #region CAMERA
        public bool okIntroPeter, okIntroTaina, okPeterCamera, okShardFromLamp, okShardFromTent, okShardFromHeadlights;
        
        public bool okBearOnWoodruf, okFearOnWoodruf, okPlan2Taina, okSammyFire, okTainaCrying, okFlamePeter, okFlameWoodruff, okFlameTaina;
        public bool okIntroWoodruffDestroyed, okIntroPeterDestroyed, okIntroTainaDestroyed;
        public bool okCloseWoodruff, okCloseTaina, okClosePeter;
        public bool okReubenMateriel;

        public bool okPeterEnding, okWoodruffEnding, okTainaEnding;

        public int tainaLightState;

        public int levelState;

        #endregion

        public List<InteractiveObjectState> interactiveObjectsSceneTaina = new List<InteractiveObjectState>();
        public List<InteractiveObjectState> interactiveObjectsScenePeter = new List<InteractiveObjectState>();
        public List<InteractiveObjectState> interactiveObjectsSceneWoodruff = new List<InteractiveObjectState>();
        public List<InteractiveObjectState> interactiveObjectsSceneAnirniq = new List<InteractiveObjectState>();

        public Level6State()
        {
            initialized = true;
        }

        public override int GetID()
        {
            return 6;
        }
    }
    #endregion

}
