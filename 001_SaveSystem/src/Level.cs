/*
 * Sets up a level from its child objects. It activates every child, collects the Scene components
 * and numbers them by hierarchy order, loads the level's sound assets, and initialises the Map and
 * ObjectiveManager found under the children named "Map" and "Obj". Init has to run before Setup,
 * StartIntro, StartGame or any scene change, because all of them index listScenes. StartIntro
 * saves the game and runs a coroutine that shows the current scene on the map behind a black
 * overlay before fading in. StartGame sets hasStarted, and until then ChangeSceneTo falls through
 * to it. Character states and scene activation flags can be read out for saving and written back,
 * matched by character name and scene index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SaveSystem;
using Sirenix.OdinInspector;
using System.Linq;

public class Level : SerializedMonoBehaviour
{
    public int ID = 1;

    [HideInInspector]
    public List<Scene> listScenes;
    [HideInInspector]
    public Scene currentScene;
    [HideInInspector]
    public int currentSceneID;

    [HideInInspector]
    public bool freezeSceneChange;
    [HideInInspector]
    public bool freezeAction;

    public List<SceneData> listSceneData;

    [HideInInspector]
    public Map map;

    [HideInInspector]
    public bool hasStarted = false;

    [HideInInspector]
    public ObjectiveManager objs;

    public List<SoundAsset> soundAssets;

    public virtual void Init()
    {
        // Children are activated first because GetComponentsInChildren skips inactive objects by
        // default, so a Scene under an inactive child would otherwise not be collected.
        for(int i = 0; i < this.transform.childCount; i++)
        {
            this.transform.GetChild(i).gameObject.SetActive(true);
        }

        listScenes = new List<Scene>();
        listScenes.AddRange(this.transform.GetComponentsInChildren<Scene>());
        for(int i = 0; i < listScenes.Count; i++)
        {
            // A scene's ID is its position in listScenes. This is the index that currentSceneID
            // and each saved state's sceneID refer to, so reordering the children changes what
            // saved indices point at.
            listScenes[i].ID = i;
            listScenes[i].Init();

        }

        R.get.audio.LoadSoundAssets(soundAssets);

        this.map = this.transform.Find("Map").GetComponent<Map>();
        this.map.Init();

        this.objs = this.transform.Find("Obj").GetComponent<ObjectiveManager>();   
        this.objs.Init();
    }

    public void Setup()
    {
        for(int i = 0; i < listScenes.Count; i++)
        {
            listScenes[i].Setup();
        }
    }

    public virtual void StartIntro()
    {
        R.get.save.SaveGameStateToHardDrive($"Saving level {ID} as last played level");

        R.get.ui.tuto.HideAllTuto();

        StartCoroutine(AnimStartIntro());
    }

    IEnumerator AnimStartIntro()
    {
        // currentSceneID is not set here; it keeps whatever value it already holds, which is 0 by
        // default.
        currentScene = listScenes[currentSceneID];

        R.get.ui.SetOverlayBlack(true);

        // shouldSkipTale chooses the map's skip setup here and the skip intro below, and it is
        // cleared once the intro is shown, so it applies to one intro only.
        if(R.shouldSkipTale)
        {
            R.get.level.map.SetOnSkip();
        }
        else
        {
            R.get.level.map.SetOnIntro();
        }

        // The overlay stays black for 0.1 + 0.1 + 0.5 = 0.7 s before its 1 s fade starts, and the
        // intro appears 1.5 s after the fade begins.
        yield return new WaitForSeconds(0.1f);

        for(int i = 0; i < listScenes.Count; i++)
        {
            if(i != currentSceneID)
            {
                listScenes[i].Hide();
            }
        }
        

        yield return new WaitForSeconds(0.1f);

        for(int i = 0; i < listScenes.Count; i++)
        {
            if(i != currentSceneID)
            {
                listScenes[i].SetOnMap();
            }
        }

        

        yield return new WaitForSeconds(0.5f);

        R.get.ui.HideOverlay(true, 1f);

        yield return new WaitForSeconds(1.5f);

        if(R.shouldSkipTale)
        {
            R.get.level.map.ShowSkipIntro();
        }
        else
        {
            R.get.level.map.ShowIntro();
        }

        R.shouldSkipTale = false;

        objs.CheckObjectives();
    }

    public virtual void StartGame()
    {
        StartCoroutine(AnimStartGame());
    }

    IEnumerator AnimStartGame()
    {
        // The coroutine runs synchronously up to its first yield, so hasStarted is already true
        // when StartGame returns; a later ChangeSceneTo then takes the normal path instead of
        // starting the game again.
        hasStarted = true;
        currentScene = listScenes[currentSceneID];

        currentScene.EnterScene();

        for(int i = 0; i < listScenes.Count; i++)
        {
            if(i != currentSceneID)
            {
                listScenes[i].Hide();
            }
        }

        // Camera movement, scene changes and actions are all unfrozen together; the Freeze and
        // Allow methods only flip flags that other code reads.
        R.get.cameraManager.AllowMove();

        R.get.level.AllowSceneChange();
        R.get.level.AllowActions();


        objs.CheckObjectives();

        // The overlay goes black, then after 0.45 s the HUD is shown and the overlay fades out
        // over 1.75 s.
        R.get.ui.SetOverlayBlack(true);

        yield return new WaitForSeconds(0.45f);
        
        R.get.ui.ShowHUD();

        R.get.ui.HideOverlay(true, 1.75f);
    }

    public void ChangeSceneTo(int sceneID)
    {
        // Before the game has started, the requested ID is ignored and StartGame enters the scene
        // at currentSceneID instead; for example, ChangeSceneTo(3) with currentSceneID 0 enters
        // scene 0.
        if(!hasStarted)
        {
            StartGame();
            return;
        }

        currentSceneID = sceneID;
        currentScene = listScenes[currentSceneID];
        currentScene.EnterScene();


        for(int i = 0; i < listScenes.Count; i++)
        {
            if(i != currentSceneID)
            {
                // Unlike StartGame, which calls Hide on the other scenes, this deactivates their
                // GameObjects.
                listScenes[i].gameObject.SetActive(false);
            }
        }
    }

    public void FreezeSceneChange()
    {
        freezeSceneChange = true;
    }

    public void AllowSceneChange()
    {
        freezeSceneChange = false;
    }

    public void FreezeActions()
    {
        freezeAction = true;
    }

    public void AllowActions()
    {
        freezeAction = false;
    }

    public void ChangeSceneToFromMap(int newSceneID)
    {
        // Coming from the map, only the new scene is entered; the other scenes are left as they
        // are.
        currentSceneID = newSceneID;
        currentScene = listScenes[currentSceneID];
        currentScene.EnterSceneFromMap();
    }


    public void UnlockAllScenes()
    {
        for(int i = 0; i < listScenes.Count; i++)
        {
            listScenes[i].activated = true;
            for(int j = 0; j < listScenes[i].listPlans.Count; j++)
            {
                listScenes[i].listPlans[j].activated = true;
            }
            // This UI check runs once per scene, inside the loop.
            R.get.ui.CheckShowButtonScene();
        }
    }

    public List<InteractiveCharacterState> GetLevelCharStates()
    {
        var levelChars = new List<InteractiveCharacterState>();
        for (var sceneID = 0; sceneID < listScenes.Count; sceneID++)
        {
            foreach (var dicoChar in listScenes[sceneID].dicoCharacters)
            {
                // Each state gets the dictionary key as its name and the list index as its
                // sceneID, the pair that SetLevelCharStates matches on.
                var charState = dicoChar.Value.GetState();
                charState.charName = dicoChar.Key;
                charState.sceneID = sceneID;
                levelChars.Add(charState);
            }
        }
        return levelChars;
    }

    public void SetLevelCharStates(List<InteractiveCharacterState> charStates)
    {
        for (var sceneID = 0; sceneID < listScenes.Count; sceneID++)
        {
            foreach (var dicoCharacter in listScenes[sceneID].dicoCharacters)
            {
                // The search is linear for each character, and if several saved states share a
                // name and scene, the first one wins.
                var charState = charStates.FirstOrDefault(v => v.charName == dicoCharacter.Key && v.sceneID == sceneID);
                // A character with no saved state keeps its current state instead of stopping the
                // restore.
                if (charState == null)
                {
                    Debug.LogWarning($"Couldn't find a saved {nameof(InteractiveCharacterState)} to restore a character with name {dicoCharacter.Key} in scene {sceneID}. Leaving character as default.");
                    continue;
                }
                dicoCharacter.Value.SetState(charState);
            }
        }
    }

    public List<bool> GetScenesActivationState()
    {
        // Returns one flag per scene, in listScenes order.
        return listScenes.Select(v => v.activated).ToList();
    }

    public void SetScenesActivationState(List<bool> scenesActivationState)
    {
        // A list of a different length, such as one saved when the level had a different number of
        // scenes, is ignored entirely and every scene keeps its current flag.
        if (scenesActivationState.Count != listScenes.Count)
        {
            return;
        }

        for (int i = 0; i < listScenes.Count; i++)
        {
            listScenes[i].activated = scenesActivationState[i];
        }
    }
}
