/*
 * Tracks level 2 progress as one rising integer state plus boolean flags, and passes state changes
 * on to the level's two scenes. Init requires listScenes to hold the Taina scene at index 0 and
 * the Woodruff scene at index 1, and activates only the first. SetState and SetStateFromSave only
 * raise levelState; each notifies both scenes before storing the new value, through their live or
 * restore handlers. OpenWoodruff, CloseWoodruff and EndLevel change state or scene activation,
 * then show the map with a matching parameter.
 */
using UnityEngine;

public class Level2 : Level
{
    public TainaSceneLevel2 sceneTaina { get; private set; }
    public WoodruffSceneLevel2 sceneWoodruff { get; private set; }


    [HideInInspector] public bool okUnlockTokenGravure;
    [HideInInspector] public bool okEndTaina;
    [HideInInspector] public bool okLanguageOnSuluk;
    [HideInInspector] public bool okLanguageUnlocked;
    [HideInInspector] public bool okMeatShard;
    [HideInInspector] public bool okBellShard;

    /// <summary>
    /// States are ordered, and callers compare them with &gt;=. For example, BOX_OPENED (5) also
    /// counts as having passed SAMMY_REFUSAL_3 (4).
    /// </summary>
    public const int TAINA_BASE = 0;
    public const int TAINA_INTRO_FINISHED = 1;
    public const int SAMMY_REFUSAL_1 = 2;
    public const int SAMMY_REFUSAL_2 = 3;
    public const int SAMMY_REFUSAL_3 = 4;
    public const int BOX_OPENED = 5;
    public const int WOODRUFF_OPENED = 6;
    public const int WOODRUFF_INTRO = 7;

    [HideInInspector] public int levelState;

    public override void Init()
    {
        ID = 2;

        base.Init();

        listScenes[0].activated = true;
        listScenes[1].activated = false;

        // The casts throw if the scenes at these indices are not of the expected types.
        sceneTaina = (TainaSceneLevel2)listScenes[0];
        sceneWoodruff = (WoodruffSceneLevel2)listScenes[1];
    }

    public override void StartGame()
    {
        hasStarted = true;

        currentSceneID = 0;
        listScenes[currentSceneID].basePlanID = 0;

        base.StartGame();
    }

    public void SetState(int newState)
    {
        // Values equal to or below the current state are ignored. For example,
        // SetState(BOX_OPENED) at WOODRUFF_OPENED (6) does nothing. The scenes are called while
        // levelState still holds the old value.
        if (newState > levelState)
        {
            sceneTaina.SetOnState(newState);
            sceneWoodruff.SetOnState(newState);

            levelState = newState;
        }
    }

    /// <summary>
    /// Each call passes only the given value to the scenes' restore handlers; intermediate states
    /// are not replayed here.
    /// </summary>
    public void SetStateFromSave(int newState)
    {
        if (newState > levelState)
        {
            sceneTaina.SetOnStateFromSave(newState);
            sceneWoodruff.SetOnStateFromSave(newState);
            
            levelState = newState;
        }
    }

    public void SetOkMeatShard()
    {
        okMeatShard = true;
    }

    public void SetOkBellShard()
    {
        okBellShard = true;
    }


    public void SetOkLanguageUnlocked()
    {
        okLanguageUnlocked = true;
    }

    public void SetOkLanguageOnSuluk()
    {
        okLanguageOnSuluk = true;
    }

    /// <summary>
    /// Raises the state before showing the map with OpenScene for scene index 1, the Woodruff
    /// scene.
    /// </summary>
    public void OpenWoodruff()
    {
        SetState(WOODRUFF_OPENED);

        R.get.level.map.Show(new MapParam(MapParamType.OpenScene, 1));
    }

    /// <summary>
    /// Only deactivates the Woodruff scene and leaves levelState unchanged.
    /// </summary>
    public void CloseWoodruff()
    {
        sceneWoodruff.activated = false;

        R.get.level.map.Show(new MapParam(MapParamType.CloseScene, 1));
    }


    public void EndLevel()
    {
        sceneTaina.activated = false;
        sceneWoodruff.activated = false;

        R.get.level.map.Show(new MapParam(MapParamType.EndLevel, 0));
    }
}
