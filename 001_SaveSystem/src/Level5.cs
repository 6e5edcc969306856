/*
 * Holds level 5's progress flags and one integer state that only moves forward. The level has two
 * scenes: the Taina scene at index 0 and the Peter scene at index 1. Init activates only the Taina
 * scene. Each state change is pushed to both scenes before it is stored. OpenPeter and ClosePeter
 * switch the Peter scene on or off, advance the state and show the map with that scene's index.
 */
using UnityEngine;

public class Level5 : Level
{
    [HideInInspector] public bool okCameraTaken;

    [HideInInspector] public bool okIntroMilitaryLeaving;

    [HideInInspector] public bool shouldSetPeterOnCampV2;

    [HideInInspector] public bool okMeteoriteOnNuna;
    [HideInInspector] public bool okAnchorOnNuna;

    [HideInInspector] public bool okShardLarin;
    [HideInInspector] public bool okShardJohn;
    [HideInInspector] public bool okShardMike;

    [HideInInspector] public bool okIntroPeter;
    [HideInInspector] public bool okIntroPeterLeft;
    [HideInInspector] public bool okIntroPeterNuna;
    [HideInInspector] public bool okIntroPeterAlone;
    [HideInInspector] public bool okIntroPeterEnding;

    [HideInInspector] public bool okThreeHuntersOnTaina;
    [HideInInspector] public bool okThreeHuntersOnSammy;

    /// <summary>
    /// This is the highest state reached so far and takes its values from the constants below;
    /// SetState and SetStateFromSave only ever raise it.
    /// </summary>
    [HideInInspector] public int levelState;

    public TainaSceneLevel5 sceneTaina
    {
        get;
        private set;
    }

    public PeterSceneLevel5 scenePeter
    {
        get;
        private set;
    }

    /// <summary>
    /// Some names share a value: 3, 6 and 8 each have two names. SetState sees each of those pairs
    /// as a single step, so reaching either name blocks the other.
    /// </summary>
    public const int BASE = 0;
    public const int TAINA_OK_INTRO = 1;
    public const int PETER_OPENED = 2;
    public const int PETER_CAMERA_TAKEN = 3;
    public const int PETER_NUNA_PICTURE = 3;
    public const int PETER_PETER_MOVED = 4;
    public const int TAINA_OK_INTRO_NUNA = 5;
    public const int PETER_WITH_NUNA = 6;
    public const int PETER_NUNA_BACK = 6;
    public const int PETER_PETER_BACK = 7;
    public const int PETER_PETER_ALONE = 8;
    public const int PETER_NUNA_ENDING = 8;
    public const int PETER_CLOSED = 9;

    public override void Init()
    {
        ID = 5;

        base.Init();

        // The order in listScenes matters: index 0 must be a TainaSceneLevel5 and index 1 a
        // PeterSceneLevel5, or the matching property below is null.
        listScenes[0].activated = true;
        listScenes[1].activated = false;

        sceneTaina = listScenes[0] as TainaSceneLevel5;
        scenePeter = listScenes[1] as PeterSceneLevel5;
    }

    public override void StartGame()
    {
        hasStarted = true;

        // Play always starts in the Taina scene, index 0, before base.StartGame runs.
        currentSceneID = 0;

        base.StartGame();
    }

    public void SetOkMeteoriteOnNuna()
    {
        okMeteoriteOnNuna = true;
    }

    public void SetOkShardLarin()
    {
        okShardLarin = true;
    }

    public void SetOkShardMike()
    {
        okShardMike = true;
    }

    public void SetOkShardJohn()
    {
        okShardJohn = true;
    }

    public void SetOkAnchorOnNuna()
    {
        okAnchorOnNuna = true;
    }

    public void SetOkIntroPeter()
    {
        okIntroPeter = true;
    }

    public void SetOkIntroPeterLeft()
    {
        okIntroPeterLeft = true;
    }

    public void SetOkIntroPeterAlone()
    {
        okIntroPeterAlone = true;
    }

    public void SetOkIntroPeterNuna()
    {
        okIntroPeterNuna = true;
    }

    /// <summary>
    /// This sets the same flag as SetOkIntroPeterNuna and does nothing else.
    /// </summary>
    public void SetOkIntroPeterNunaFromSave()
    {
        okIntroPeterNuna = true;
    }

    public void SetOkIntroMilitaryLeaving()
    {
        okIntroMilitaryLeaving = true;
    }

    public void SetOkThreeHuntersOnTaina()
    {
        okThreeHuntersOnTaina = true;
    }

    public void SetOkThreeHuntersOnSammy()
    {
        okThreeHuntersOnSammy = true;
    }

    public void SetState(int newState)
    {
        // Only a forward move is applied; a state at or below levelState is ignored. For example,
        // at 4, SetState(3) does nothing, while SetState(6) updates both scenes and then stores 6.
        if (newState > levelState)
        {
            sceneTaina.SetOnState(newState);
            scenePeter.SetOnState(newState);
            levelState = newState;
        }
    }

    public void SetStateFromSave(int newState)
    {
        if (newState > levelState)
        {
            sceneTaina.SetOnState(newState);
            // Only the Peter scene has its own from-save handler; the Taina scene gets the same
            // SetOnState call as in SetState.
            scenePeter.SetOnStateFromSave(newState);
            levelState = newState;
        }
    }

    public void OpenPeter()
    {
        scenePeter.activated = true;
        SetState(PETER_OPENED);
        // The 1 in MapParam is the Peter scene's index in listScenes.
        R.get.level.map.Show(new MapParam(MapParamType.OpenScene, 1));
    }

    public void ClosePeter()
    {
        scenePeter.activated = false;
        // PETER_CLOSED (9) is the highest constant, so after this call SetState ignores every
        // other named state.
        SetState(PETER_CLOSED);
        R.get.level.map.Show(new MapParam(MapParamType.CloseScene, 1));
    }

    public void EndLevel()
    {
        // Only the Taina scene is deactivated here; the map is then shown with EndLevel and scene
        // index 0.
        sceneTaina.activated = false;
        R.get.level.map.Show(new MapParam(MapParamType.EndLevel, 0));
    }
}
